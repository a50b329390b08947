using UnityEngine;
using UnityEngine.SceneManagement; 

public class GameManager : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject pl;
    public int target;
    public string gotoS;
    public int score = 0;
    void Start()
    {
        

    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame; once score reaches target the scene named by gotoS loads, so a
        // target of 0 skips the level immediately.
        if (score >= target)//計算收集物的數量
        {
            SceneManager.LoadScene(gotoS);
        }
    }
}
