using UnityEngine;

/// <summary>
/// Shows b1 and b2 while g1 or g2 is active and hides them otherwise; invert reverses this. Each
/// object is checked before SetActive, so the state is changed only when it differs.
/// </summary>
public class ShowHideBtn : MonoBehaviour {

    public GameObject g1;
    public GameObject g2;
    public GameObject b1;
    public GameObject b2;
    public bool invert;
    private void Update()
    {
        if (!invert)
        {
            if (g1.activeSelf || g2.activeSelf)
            {
                if (!b1.activeSelf) b1.SetActive(true);
                if (!b2.activeSelf) b2.SetActive(true);
            }
            else
            {
                if (b1.activeSelf) b1.SetActive(false);
                if (b2.activeSelf) b2.SetActive(false);
            }
        }
        else
        {
            if (g1.activeSelf || g2.activeSelf)
            {
                if (b1.activeSelf) b1.SetActive(false);
                if (b2.activeSelf) b2.SetActive(false);
            }
            else
            {
                if (!b1.activeSelf) b1.SetActive(true);
                if (!b2.activeSelf) b2.SetActive(true);
            }
        }
    }


}
