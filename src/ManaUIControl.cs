using UnityEngine;

public class ManaUIControl : MonoBehaviour
{
    public UISprite Mau;
    // Use this for initialization
    void Start()
    {
        Mau.fillAmount = 1;
    }
    public void Change(float x)
    {
        Mau.fillAmount = x;
        // Mana refills from 0 to 1 over 40 seconds, no matter the value just set, and the fill is
        // pushed to the player; a refill still running is cancelled first.
        LeanTween.cancel(this.gameObject);
        LeanTween.value(this.gameObject, ChangeMana, 0, 1, 40);
    }
    void ChangeMana(float a)
    {
        PlayerControl.Instance.manal = a;
        Mau.fillAmount = a;
    }
}
