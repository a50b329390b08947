// Stands in for the part of Unity's event system that the exit button implements.
namespace UnityEngine.EventSystems;

public interface IPointerClickHandler
{
    void OnPointerClick(PointerEventData eventData);
}

public class PointerEventData
{
    public enum InputButton { Left, Right, Middle }
    public InputButton button;
}
