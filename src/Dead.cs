using UnityEngine;
using UnityEngine.SceneManagement; 

/// <summary>
/// Trigger on a collectible or hop-on piece: a Player touch ends the game, any other tagged
/// collider adds one to the GameManager score.
/// </summary>
public class Dead : MonoBehaviour
{ 
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag=="Player")//跳到下方碰到收集物怪物會死掉
         {
             SceneManager.LoadScene ("GameOver");
         }
       else//否則就是砸到收集物
        {
            //計算數量
             GameObject.Find("GameManager").GetComponent<GameManager>().score++;
        }


    }

   

    // Update is called once per frame
    void Update()
    {
        
    }
}
