/*
 * Turns a press and release on this object into a launched copy. The press records the start point
 * and starts a coroutine that times the hold. The release spawns a physics-enabled copy without
 * this script and fires it along the swipe direction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoneyUnit : MonoBehaviour{
    public Vector2 tapPos;
    public Vector2 upPos;
    public float slideTime;
    public float slideDist;
    public float tapCount;
    public bool tapFlag;
    

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnMouseDown()
    {
        tapFlag = true;
        tapPos = Camera.main.ScreenToWorldPoint(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
        StartCoroutine(TapCounter());
    }

    void OnMouseUp()
    {
        upPos = Camera.main.ScreenToWorldPoint(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
        float aim = BattleCommon.GetAim(tapPos, upPos);
        
        GameObject cloneSlider = Instantiate(gameObject);
        Destroy(cloneSlider.GetComponent<MoneyUnit>());
        cloneSlider.GetComponent<Rigidbody2D>().isKinematic = false;
        cloneSlider.GetComponent<Collider2D>().isTrigger = false;
        cloneSlider.AddComponent<MoneyShoot>();
        slideTime = tapCount;
        slideDist = Vector2.Distance(tapPos, upPos);
        // Longer swipes throw harder and longer holds throw weaker, so a 3-unit swipe held for 0.5
        // seconds gives a force of 2.5.
        float force = slideDist - slideTime;
        // A force of at least 1 means even a short or very slow swipe still moves the copy.
        if(force<1f){force=1f;}
        cloneSlider.GetComponent<Rigidbody2D>().velocity = BattleCommon.SetVelocity(aim,force);
         tapFlag = false;
    }

    /// <summary>
    /// Adds up held seconds each frame until OnMouseUp clears tapFlag, then resets to zero for the
    /// next press. OnMouseUp has already copied tapCount into slideTime before that reset.
    /// </summary>
    IEnumerator TapCounter(){
        while(tapFlag){
            tapCount += 1f * Time.deltaTime;
        yield return new WaitForSeconds(0);
        }
        tapCount=0.0f;
    }
}
