/*
 * Floats the object up three units while fading it out over one second, then destroys it.
 */
using UnityEngine;

public class Score : MonoBehaviour {

    void Start() {
        Destroy(gameObject,1f);
        iTween.FadeTo(gameObject,iTween.Hash("alpha",0,"time",1f,"easetype",iTween.EaseType.linear));
        iTween.MoveBy(gameObject,iTween.Hash("y",3f,"time",1f,"easetype",iTween.EaseType.linear));
    }

    void Update() {
    }
}
