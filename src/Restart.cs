using UnityEngine;
using UnityEngine.SceneManagement; 

public class Restart : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.anyKeyDown)//按鍵回主選單
      {
          // Any held key or mouse button returns to the Open scene on the first frame it is down.
          SceneManager.LoadScene ("Open");
      }
    }
}
