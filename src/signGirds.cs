/*
 * One sign-in cell. Open looks up a sign by id and shows its reward icon and count, while
 * SignManagerTest sets id and toggles canReceive and alreadyReceive.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class signGirds : MonoBehaviour
{
    public Image dayImage;
    public Image iconImage;
    public Text iconNumber;
    public Image canReceive;
    public Image alreadyReceive;
    public int id;
    Sign sign;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Open(int signId)
    {
        GameData.signMap.TryGetValue(signId, out sign);
        iconImage.sprite = ABLoader.LoadSprite(this, spriteType.Item, sign.reward.ToString());
        iconNumber.text = sign.number + "";
        // Clears the count when the icon matches the sprite loaded for 11004 or 10002.
        if (iconImage.sprite == ABLoader.LoadSprite(this, spriteType.Item, 11004.ToString()) || iconImage.sprite == ABLoader.LoadSprite(this, spriteType.Item, "10002"))
        {
            iconNumber.text = string.Empty;
        }
    }

}
