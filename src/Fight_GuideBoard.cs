/*
 * Shows a user's name and high score on a board beside the track at x 40 and at z equal to that
 * score.
 */
using UnityEngine;

public class Fight_GuideBoard : MonoBehaviour {

    [SerializeField]
    private Renderer icon;
    [SerializeField]
    private TextMesh name;
    [SerializeField]
    private TextMesh point;
	
    public void Open(User model)
    {
        name.text = model.name;
        point.text = model.HighScore.ToString();
        transform.position = new Vector3(40, 0, model.HighScore);
    }
}
