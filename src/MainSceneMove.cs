/*
 * Lets the player spin the main-scene model by dragging and poke it by tapping. A tap inside a box
 * around the model's screen position triggers MainScene's animation and plays a random voice clip.
 * The clip plays through an AudioSource that Start adds if none exists.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MainSceneMove : MonoBehaviour, IDragHandler, IPointerClickHandler
{

    [SerializeField]
    private RectTransform modelParent;

    private AudioSource aud;

    private void Start() {
        if (!GetComponent<AudioSource>()) {
            gameObject.AddComponent<AudioSource>();
        }
        aud = GetComponent<AudioSource>();
        aud.loop = false;
    }
    public void OnDrag(PointerEventData eventData) {
        MainScene.Instance.ModelRotation(-eventData.delta.x);
    }

    public void OnPointerClick(PointerEventData eventData) {
        // A release that ends a drag also raises a click, so it is ignored here.
        if (eventData.dragging) {
            return;
        }
        Vector3 pos = Camera.main.WorldToScreenPoint(modelParent.position);
        // The hit box spans 100 pixels either side of the model's screen point and runs from 20
        // pixels below it to 260 above it.
        if (eventData.position.x >= pos.x - 100) {
            if (eventData.position.y <= pos.y + 260) {
                if (eventData.position.y >= pos.y - 20) {
                    if (eventData.position.x <= pos.x + 100) {
                        MainScene.Instance.GoAnim();
                        int index = 1;
             
                        if (GameCache.user.role == 101)
                        {
                            // Range's upper bound is exclusive, so role 101 picks 1 to 6 and other
                            // roles pick 1 to 5; index 3 for role 101 loads clip 101_3.
                            index = UnityEngine.Random.Range(1, 7);
                        }
                        else {
                            index = UnityEngine.Random.Range(1, 6);
                        }

                        AudioClip clip =ABLoader.LoadFx(this,GameCache.user.role+"_"+ index);
                        if (aud.isPlaying) {
                            aud.Stop();
                        }
                        aud.clip = clip;
                        aud.Play();
                    }
                }
            }
        }
    }
}
