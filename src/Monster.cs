/*
 * Enemy that chases the player and takes bullet hits. Each frame it slides toward the object named
 * PlayerPrefab and jumps about every 3 seconds. On a trigger hit, a bullet costs one life and
 * plays HitSound, while the player loads GameOver. Either way the touching object is destroyed.
 * When life reaches 0 it plays DieSound, adds one to GameManager's score and removes itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement; 

public class Monster : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject HitSound;   //子彈射到怪物的音效
    public GameObject DieSound;   //怪物死掉的音效

    public int life = 10;//怪物血量設定
    public float time;   //怪物跳躍設定
    System.Random random = new System.Random();

    void Start()
    {

    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag=="Player" || col.tag=="Bullet")//判定角色碰到子彈或怪物
        {

            Debug.Log("hit");
            if(col.tag == "Bullet")//子彈
            {
                life--;//扣除怪物一條血

                GameObject sound = Instantiate(HitSound);//掛上音效
               
                Destroy(sound,1);
             }
              else//碰到怪物直接結束
              {
                     SceneManager.LoadScene ("GameOver");
              }
            
            Destroy(col.gameObject);
            // Life starts at 10 and each bullet takes one, so the tenth bullet brings it to
            // exactly 0 and kills the monster.
            if(life==0)//怪物血量歸0死掉
            {
                GameObject sound = Instantiate(DieSound);
                Destroy(sound,2);
                GameObject.Find("GameManager").GetComponent<GameManager>().score++;//被子彈打死同樣計算怪物數量加上去
                Destroy(gameObject);
            }
        }

    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
 
        // time adds up seconds between frames. Once it passes 3 it resets, so a jump is tried
        // about every 3 seconds.
        if(time > 3)
        {
            time = 0;
            TryJump();
        }
        GameObject player = GameObject.Find("PlayerPrefab");//怪物追角色

        if(transform.position.x < player.transform.position.x)//角色左側
        {
            // The step is a fixed 0.05 units per frame, not scaled by time, so at 60 frames per
            // second the chase covers about 3 units per second.
            transform.position += new Vector3(0.05f,0,0);
        }
        else if(transform.position.x > player.transform.position.x)//角色右側
        {
            transform.position += new Vector3(-0.05f,0,0);
        }
    }

    private void TryJump()//怪物跳一下
    {
       GetComponent<Rigidbody2D>().AddForce(Vector2.up * 500);//怪物上升
    }
}
