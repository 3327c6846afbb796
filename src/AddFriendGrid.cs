/*
 * Fills one user row: data keeps the User in the public dt field and shows its name and HighScore
 * as text, leaving head untouched.
 */
using AceEngine.Network;
using AceEngine.UI;
using UnityEngine;
using UnityEngine.UI;

public class AddFriendGrid : MonoBehaviour
{

    [SerializeField]
    private Image head;
    [SerializeField]
    private Text nameTxt;
    [SerializeField]
    private Text scoreTxt;

    public User dt;

    public void data(User u)
    {
        dt = u;
        nameTxt.text = u.name;
        scoreTxt.text = u.HighScore.ToString();
    }
}
