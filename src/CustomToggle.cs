/*
 * For true, shows on and hides off; for false, the reverse.
 */
using UnityEngine;

public class CustomToggle : MonoBehaviour
{
    public GameObject on;
    public GameObject off;

    public void SetToggle(bool value)
    {
        on.SetActive(value);
        off.SetActive(!value);
    }
}
