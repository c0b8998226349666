using UnityEngine;

/// <summary>
/// The result screen; init shows the panel of the outcome, 0 won, 1 lost.
/// </summary>
public class OverControl : MonoBehaviour
{
    public GameObject[] Panel;
    public void init(int type)
    {
        for (int i = 0; i < Panel.Length; i++)
        {
            Panel[i].SetActive(i == type);
        }
    }
}
