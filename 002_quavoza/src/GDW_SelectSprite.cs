using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using quavoza;

/// <summary>
/// 选关教程npc控制
/// </summary>
public class GDW_SelectSprite : MonoBehaviour
{
    public GDW_Sprite gdw_Sprite;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerClick(PointerEventData eventData)
    {
    }
}
