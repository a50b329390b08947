using UnityEngine;
using UnityEngine.EventSystems;
public class Quit : MonoBehaviour
{   //離開遊戲
    /// <summary>
    /// Nested handler: must be added to a UI object separately; only left clicks quit, which does
    /// nothing in the editor.
    /// </summary>
    public class ExitClickHandler : MonoBehaviour, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                Application.Quit();
            }
        }
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
