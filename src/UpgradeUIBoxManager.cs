/*
 * Runs the building upgrade dialog. DoShow fills in the title, price, description or missing
 * requirements, and the buy buttons, then slides the panel to the origin. AttemptPurchase buys
 * through the buildings database and broadcasts OnBuildingPurchased to the map. DoHide slides the
 * panel back and runs the callback given to DoShow. ShopItemBar relies on that callback to drop
 * bought items and unpin its bar.
 */
using System;
using UnityEngine;
using Holoville.HOTween;
using I2.Loc;

public class UpgradeUIBoxManager : MonoBehaviour
{
    public GameObject m_CanPurchaseButtons;

    public GameObject m_CannotPurchaseButtons;

    public BuildingManager buildingManager;

    public Localize buildingDescription;

    public Localize powerUpDescription;

    public Localize buildingTitle;

    public Localize dependency;

    public UILabel price;

    public UISprite buildingImage;

    public UISprite powerUp;

    /// <summary>
    /// Set by DoShow and invoked by DoHide. It is not cleared, so each later DoHide runs the same
    /// callback again.
    /// </summary>
    private Action m_OnHide;
    private NewBuildings m_BuildingsDatabase;

    private buildingData m_CurrentBuilding;
    /// <summary>
    /// Captured in Start. DoHide slides the panel back to this world position.
    /// </summary>
    private Vector3 m_StartPosition;

    public void AttemptPurchase()
    {
        Debug.Log("Attempting to purchase item");
        // On success, the map level swaps through the broadcast before DoHide runs the shop
        // callback. A failed purchase leaves the dialog open.
        if (m_BuildingsDatabase.PurchaseBuilding(m_CurrentBuilding))
        {
           buildingManager.BroadcastMessage("OnBuildingPurchased", m_CurrentBuilding, SendMessageOptions.DontRequireReceiver);
           SoundManager.PlaySFX("undo");
           DoHide();
        }
        else
        {
        	Debug.Log("Error attempting to purchase");
        }
    }

    private void SetParameters(buildingData cBuilding)
    {
        price.text = cBuilding.price.ToString();
        // The price shows in red when the player cannot afford the building.
        price.color = (m_BuildingsDatabase.CanAfford(cBuilding)) ? Color.white : Color.red;
        buildingTitle.SetTerm(cBuilding.titleLabel, string.Empty);

        // When HasDependencies is true the description is shown. Otherwise the label lists what is
        // still needed.
        if (m_BuildingsDatabase.HasDependencies(cBuilding))
        {
            dependency.gameObject.SetActive(false);
            buildingDescription.gameObject.SetActive(true);
            buildingDescription.SetTerm(cBuilding.descLabel, string.Empty);
        }
        else
        {
            dependency.gameObject.SetActive(true);
            buildingDescription.gameObject.SetActive(false);

            string missingRequirements = string.Empty;
            // Requirements already purchased are skipped. Each missing one adds its localized
            // title followed by a newline.
            foreach (string req in cBuilding.requires)
            {
                buildingData requiredBuilding = m_BuildingsDatabase.GetBuilding(req);
                if (m_BuildingsDatabase.IsPurchased(requiredBuilding))
                {
                    continue;
                }
                missingRequirements += ScriptLocalization.Get(requiredBuilding.titleLabel) + "\n";
            }

            dependency.GetComponent<UILabel>().text = missingRequirements;
        }

        buildingImage.spriteName = cBuilding.buildingImage;

        // Only one button set is active, chosen by CanPurchase.
        if (m_BuildingsDatabase.CanPurchase(cBuilding))
        {
            m_CannotPurchaseButtons.SetActive(false);
            m_CanPurchaseButtons.SetActive(true);
        }
        else
        {
            m_CannotPurchaseButtons.SetActive(true);
            m_CanPurchaseButtons.SetActive(false);
        }
    }

    public void DoShow(buildingData cBuilding, Action onHide)
    {
        m_OnHide = onHide;
        m_CurrentBuilding = cBuilding;

        SetParameters(cBuilding);

        // Tweens the world position to the origin over 0.4 seconds.
        HOTween.To(gameObject.transform, 0.4f, new TweenParms().Prop("position", Vector3.zero).Ease(EaseType.EaseOutSine));
        SoundManager.PlaySFX("whooshIn");
    }

    public void DoHide()
    {
        HOTween.To(gameObject.transform, 0.4f, new TweenParms().Prop("position", m_StartPosition).Ease(EaseType.EaseInSine));

        if (m_OnHide != null)
        {
            m_OnHide();
        }
        SoundManager.PlaySFX("undo");
        SoundManager.PlaySFX("whooshOut");
    }

    private void Start()
    {
        // The scene position at Start is treated as the hidden position.
        m_StartPosition = transform.position;
        m_BuildingsDatabase = GameObject.Find("Databases").GetComponent<Databases>().buildingsDatabase;
    }
}
