/*
 * Holds one building tile in the shop bar. It passes clicks and hovers to the parent ShopItemBar
 * and picks its thumbnail sprite by whether the building can be bought.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour
{
    private ShopItemBar myBar;
    public UISprite mySprite;
    public UISprite myGlow;

    //we assume this is set from the deck callback
    public buildingData m_Building { get; protected set; }

    // Use this for initialization
    private void Start()
    {
        // Requires a ShopItemBar among the parents. Clicks and hovers would fail without one.
        myBar = NGUITools.FindInParents<ShopItemBar>(gameObject);
    }

    private void OnClick()
    {
        myBar.PurchaseItem(m_Building, this);
        SoundManager.PlaySFX("undo");
    }

    private void OnHover(bool isOver)
    {
        if (isOver)
        {
            myBar.StartHoverOver(m_Building, this.transform.position);
            SoundManager.PlaySFX("mouseover");
        }
        else
            myBar.EndHoverOver(m_Building, this.transform.position);
    }

    /// <summary>
    /// Adds a suffix to the building image name. For example, "farm" becomes "farm_thumb" when
    /// buyable and "farmgrey_thumb" when not.
    /// </summary>
    public void SetBuyable(bool canBuy)
    {
        if (m_Building != null)
            mySprite.spriteName = canBuy ? m_Building.buildingImage + "_thumb" : m_Building.buildingImage + "grey_thumb";
    }

    /// <summary>
    /// building must not be null, because the glow sprite name reads it after SetBuyable.
    /// </summary>
    public void SetBuilding(buildingData building, bool canBuy)
    {
        m_Building = building;
        this.SetBuyable(canBuy);

        myGlow.spriteName = m_Building.buildingImage + "glow";
    }
}
