/*
 * Decides where a falling object lands. While it is tagged dropObj, its first collision decides
 * whether it counts as placed or missed. Touching a stacked object or the bar gives money and
 * power, retags it putObj so later drops can stack on it, and plays a smoke effect. Touching
 * anything else retags it missObj and swaps in a miss sprite. Either way the component removes
 * itself, so each object is judged only once.
 */
using System.Collections.Generic;
using UnityEngine;

public class MoneyObj : MonoBehaviour{
    private Manager manager;
    public bool catching;
    public GameObject smokeEf;

    private static Dictionary<string, int> bm;

    /*
        dropObj : ドロップオブジェクト
        putObj  : ドロップ後のオブジェクト
        putBar  : バー上のオブジェクト
        missObj : ハズレ
    */

    void Awake()
    {
        manager = GameObject.Find("Manager").GetComponent<Manager>();
    }

    private void OnCollisionStay2D(Collision2D col)
    {
        // Only a falling object is judged. The tag changes right away, so further collision
        // callbacks in the same frame skip this check even before the deferred Destroy takes
        // effect.
        if(this.tag=="dropObj"){
            switch(col.transform.tag){
                case "putObj"://積み上げたオブジェクトに触れた
                    SetAndScriptDestroy();
                    break;
                case "putBar"://積み上げるバーに触れた
                    SetAndScriptDestroy();
                    break;
                default:
                    this.tag="missObj";
                    manager.soundManager.SEPlay(6,1);
                    SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
                    spriteRenderer.sprite = Resources.Load<Sprite>("Image/missobj");
                    // Only this component goes away, so the missed object keeps its physics and
                    // stays in the scene as a visible miss.
                    Destroy(GetComponent<MoneyObj>());
                    
                    break;
            }

        }
    }

    private void SetAndScriptDestroy(){
        manager.soundManager.SEPlay(2,1);

        // Division happens before multiplication. For example, with a moneyRate of 1000 and a
        // modeMoneyRate of 2, this adds 1000000/1000*2 = 2000.
        manager.gameManager.AddMoneyNum(1000000/manager.moneyRate*manager.gameManager.modeMoneyRate);
        manager.gameManager.AddPowerNum(1);
        
        gameObject.transform.tag="putObj";
        //チュートリアル時でないなら
                
        if (manager.gameManager.gameStatus ==1)
        {
            //置いた数を増やす
            manager.logManager.PutTtlCount(1);
        }
        if (!manager.gameManager.ladyBtn.enabled)
        {
            manager.gameManager.putNum++;
        }

        float duration = 1.0f;
        float posX = transform.position.x;
        float posY = transform.position.y;
        smokeEf = Resources.Load("Prefab/smokeEf") as GameObject;
        // Three smoke puffs appear just below the object, each up to 0.8 units to either side, and
        // drift and fade for about one second.
        for (int i=0; i<3; i++) {
            GameObject smoke = Instantiate(smokeEf,new Vector2(Random.Range(posX-0.8f,posX+0.8f),posY-0.3f),transform.rotation);//てもとのオブジェクトからけむり
            smoke.GetComponent<SpriteRenderer>().sortingOrder = GetComponent<SpriteRenderer>().sortingOrder + 1;//手前に表示
            iTween.MoveTo(smoke, iTween.Hash("x",Random.Range(posX-0.5f, posX+0.5f),"Y",Random.Range(posY, Random.Range(posY, posY+0.6f)),"time",duration+Random.Range(-0.5f,0.5f),"easetype", iTween.EaseType.easeInBack));//けむりの移動
            iTween.FadeTo(smoke, iTween.Hash("alpha", 0.25f, "time", duration));//けむりの透過
            Destroy(smoke, duration);
        }

        GetComponent<Rigidbody2D>().collisionDetectionMode = CollisionDetectionMode2D.Discrete;

        //スクリプトを消す
        Destroy(GetComponent<MoneyObj>());
    }
    
}
