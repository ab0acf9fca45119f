using UnityEngine;

public class GoldValueBinding : MonoBehaviour
{
    PlayerData m_User;
    UILabel my_Label;

    // Use this for initialization
    void Start()
    {
        m_User = GameObject.Find("Databases").GetComponent<Databases>().playerManager.CurrentUser;

        Debug.Log("Name of user: " + m_User.Name);

        my_Label = GetComponent<UILabel>();
    }

    // Update is called once per frame
    void Update()
    {
        // Pads to six digits, so 42 shows as "000042"; longer values show in full.
        my_Label.text = m_User.GetCoins().ToString().PadLeft(6, '0');
    }
}
