// Small replacement of NGUI's UISprite: a component with the fill fraction the bars set.
using UnityEngine;

public class UISprite : MonoBehaviour
{
    public float fillAmount = 1;
}
