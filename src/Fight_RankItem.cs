/*
 * One leaderboard row for a User. data serves a ranked list: ranks below 4 show a medal sprite
 * instead of the number, and the stored HighScore is shown. Open serves a head-to-head result,
 * where the local player's row shows the given point instead. In both, the local player's row gets
 * meSprite as its background.
 */
using UnityEngine;
using UnityEngine.UI;
public class Fight_RankItem : MonoBehaviour
{
    [SerializeField]
    private Text idTxt;
    [SerializeField]
    private Text nameTxt;
    [SerializeField]
    private Text scoreTxt;
    [SerializeField]
    private Image head;
    [SerializeField]
    private Sprite baseSprite;
    [SerializeField]
    private Sprite meSprite;
    [SerializeField]
    private Image bg;
    [SerializeField]
    private Image top;
    [SerializeField]
    private Sprite one;
    [SerializeField]
    private Sprite two;
    public void data(int rank, User u)
    {
        // For example, rank 2 loads Sprite/Rank_2 and blanks the number, while rank 7 hides the
        // medal and shows 7.
        if (rank < 4)
        {
            top.sprite = Resources.Load<Sprite>("Sprite/Rank_" + rank);
            top.gameObject.SetActive(true);
            idTxt.text = string.Empty;
        }
        else
        {
            top.gameObject.SetActive(false);
            idTxt.text = rank.ToString();
        }
            
        nameTxt.text = u.name;
        head.sprite = ABLoader.LoadSprite(this, spriteType.Head, u.head.ToString());
        scoreTxt.text = u.HighScore.ToString();
        if (u.id == GameCache.user.id)
        {
            bg.sprite = meSprite;
        }
        else
            bg.sprite = baseSprite;
        gameObject.SetActive(true);
    }

    public void Open(User u,int point=0)
    {
        nameTxt.text = u.name;
        head.sprite = ABLoader.LoadSprite(this, spriteType.Head, u.head.ToString());
        if (u.id == GameCache.user.id)
        {
            scoreTxt.text = point.ToString();
            bg.sprite = meSprite;
        }
        else
        {
            scoreTxt.text = u.HighScore.ToString();
            bg.sprite = baseSprite;
        }

        gameObject.SetActive(true);
    }
}
