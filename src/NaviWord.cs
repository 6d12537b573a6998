/*
 * Keeps a single navigation message on screen: on start it destroys every other one, then slides
 * itself to its mirrored x position over three seconds and removes itself.
 */
using UnityEngine;

public class NaviWord : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        foreach(NaviWord target in FindObjectsOfType<NaviWord>()){
            if(target!=this){
                Destroy(target.gameObject);
            }
        }

        //movetoで移動＆消す
        float duration=3.0f;
        iTween.MoveTo(gameObject,iTween.Hash("x",transform.position.x * -1f,"time",duration,"easetype", iTween.EaseType.linear));
        Destroy(gameObject,duration);
    }
}
