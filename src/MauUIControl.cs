/*
 * Shows a health fraction as the fill of a sprite, starting full.
 */
using UnityEngine;

public class MauUIControl : MonoBehaviour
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
    }
}
