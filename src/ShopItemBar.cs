/*
 * Fills a scrolling grid with one ShopItem per unlocked building and keeps it centred. It shows
 * arrow buttons once there are enough items. Hovers show the tooltip and forward the building to
 * BuildingManager for the map preview. A click pins the bar hidden and opens the upgrade dialog.
 * When that dialog hides, a bought item is removed and the rest are refreshed. listSize must match
 * the number of ShopItem children, because recenter uses it to pick a child index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopItemBar : MonoBehaviour
{
    //our pages
    public UICenterOnChild m_Scroller;

    public ShopItem m_BuildingPrefab;

    public UIButton m_LeftButton;
    public UIButton m_RightButton;

    public UISprite barBack;

    public PurchaseBarTooltip m_ToolTip;
    public BuildingManager m_BuildingController;
    public UpgradeUIBoxManager m_UpgradeDialog;

    private PurchaseBarMover m_MyMover;

    private PlayerData m_CurrentPlayer;
    private NewBuildings m_BuildingsDatabase;

    private int listSize = 0;
    /// <summary>
    /// Index of the grid child that the scroller centres on.
    /// </summary>
    private int cChild = 0;

    public void StartHoverOver(buildingData cBuilding, Vector3 pos)
    {
        // The tooltip term is built from the building name, so "farm" gives
        // "Buildings/building_farm".
        string text = "Buildings/building_" + cBuilding.name;
        m_ToolTip.SetNewToolTip(text, pos.x);
        m_BuildingController.StartHoverOver(cBuilding);
    }

    public void EndHoverOver(buildingData cBuilding, Vector3 pos)
    {
        m_ToolTip.Show(false);

        m_BuildingController.EndHoverOver(cBuilding);
    }

    /// <summary>
    /// The dialog runs the callback when it hides. The item is removed only if the building now
    /// counts as purchased, and the bar is unpinned either way.
    /// </summary>
    public void PurchaseItem(buildingData cBuilding, ShopItem barItem)
    {
        Debug.Log("Attempt purchase");

        m_MyMover.PinHidden();
        //check if we can purchase, disable buttons if we cannot
        m_UpgradeDialog.DoShow(cBuilding, () =>
        {
            if (m_BuildingsDatabase.IsPurchased(cBuilding))
            {
                // DestroyImmediate removes the item before refreshItems collects the children, so
                // it is neither counted nor repositioned.
                GameObject.DestroyImmediate(barItem.gameObject);
                listSize--;
                refreshItems();
            }
            m_MyMover.UnpinHidden();
        });
    }

    private void refreshItems()
    {
        UIGrid itemGrid = m_Scroller.GetComponent<UIGrid>();
        itemGrid.Reposition();

        //cycle through the children and update their buyable state
        ShopItem[] itemList = m_Scroller.GetComponentsInChildren<ShopItem>(false);
        foreach (ShopItem c in itemList)
        {
            c.SetBuyable(m_BuildingsDatabase.CanPurchase(c.m_Building));
        }

        // Starts on the middle item. For example, 5 items centre on index 2 and 4 items on index
        // 2.
        cChild = listSize / 2;

        recenter();
        updateArrows();

        if (listSize == 0)
            barBack.alpha = 0.0f;
        else
            barBack.alpha = 1.0f;
    }

    private void updateArrows()
    {
        // Arrows appear only with 4 or more items.
        if (listSize < 4)
        {
            m_LeftButton.gameObject.SetActive(false);
            m_RightButton.gameObject.SetActive(false);
        }
        else
        {
            m_LeftButton.gameObject.SetActive(true);
            m_RightButton.gameObject.SetActive(true);
        }
    }

    private void recenter()
    {
        if (listSize == 0) //nothing to recenter
            return;

        // With fewer than 6 items the list is centred as a whole. An even count shifts by -100
        // because no item sits in the exact middle; for example, 4 items centre child 2 with
        // offset -100.
        if (listSize < 6)
        {
            float offset = (listSize % 2 == 0) ? -100 : 0;
            m_Scroller.CenterOn(m_Scroller.transform.GetChild(cChild), offset);
        }
        else
        {
            m_Scroller.CenterOn(m_Scroller.transform.GetChild(cChild));
        }
    }

    public void OnScrollLeft()
    {
        // Clamping keeps the index between 0 and listSize - 1 for any count above zero.
        cChild = Mathf.Clamp(cChild - 1, 0, listSize - 1);
        recenter();

        SoundManager.PlaySFX("undo");
    }

    public void OnScrollRight()
    {
        cChild = Mathf.Clamp(cChild + 1, 0, listSize - 1);
        recenter();

        SoundManager.PlaySFX("undo");
    }

    public void CreateItems()
    {
        //cycle through the children and destroy them
        ShopItem[] itemList = m_Scroller.GetComponentsInChildren<ShopItem>(false);
        foreach (ShopItem i in itemList)
        {
            // DestroyObject takes effect later in the frame, so the old items remain until then.
            GameObject.DestroyObject(i.gameObject);
        }

        List<buildingData> unlockedBuildings = m_BuildingsDatabase.GetUnlocked();

        // listSize is set to the new count before the old items are actually gone.
        listSize = unlockedBuildings.Count;

        UIGrid itemGrid = m_Scroller.GetComponent<UIGrid>();

        for (int i = 0; i < listSize; i++)
        {
            Debug.Log("Creating the new building");
            ShopItem newObj = UnityEngine.Object.Instantiate(m_BuildingPrefab, Vector3.zero, Quaternion.identity) as ShopItem;
            newObj.SetBuilding(unlockedBuildings[i], m_BuildingsDatabase.CanPurchase(unlockedBuildings[i]));
            itemGrid.AddChild(newObj.transform);

            newObj.transform.localPosition = Vector3.zero;
            newObj.transform.localScale = Vector3.one;
        }

        // The grid is laid out and refreshed after a short delay, not straight away.
        StartCoroutine(repositionGrid(itemGrid));
    }

    /// <summary>
    /// Waiting two end-of-frame points lets the destroyed items leave the hierarchy and the grid
    /// settle before refreshItems counts children and centres.
    /// </summary>
    private IEnumerator repositionGrid(UIGrid itemGrid)
    {
        itemGrid.repositionNow = true;
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        refreshItems();
    }

    // Use this for initialization
    private void Start()
    {
        Databases databases = GameObject.Find("Databases").GetComponent<Databases>();

        m_CurrentPlayer = databases.playerManager.CurrentUser;
        m_BuildingsDatabase = databases.buildingsDatabase;

        m_MyMover = NGUITools.FindInParents<PurchaseBarMover>(gameObject);

        CreateItems();
    }
}
