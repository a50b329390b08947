using UnityEngine;
using UnityEngine.SceneManagement; 

public class GameScript : MonoBehaviour
{  
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    
    
   public void StartGame()//開始遊戲
   {
       // Scene name must match a scene in the build settings.
       SceneManager.LoadScene("LevelOne");//切換場景
   }
   
   public void QuitGame()//離開遊戲
   {
       Application.Quit();
   }
}
