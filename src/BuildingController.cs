/*
 * Drives one map slot that holds several upgrade levels of a building, each a child GameObject
 * whose name matches a building in the buildings database. Start shows the highest purchased level
 * without a fade. OnBuildingPurchased arrives as a broadcast message; it swaps the old level for
 * the new one, plays particles and plays a sound. Hover calls come either from the level's own
 * MapBuildingView or from the shop bar through BuildingManager. The hover calls either fade the
 * level-0 preview or glow the current level. currentBuildingIdx and currentBuildingName are shared
 * by all these paths, and -1 means no level is shown yet.
 */
using UnityEngine;
using I2.Loc;

public class BuildingController : MonoBehaviour
{
    public GameObject toolTip;
    public ParticleSystem particles;

    private Holoville.HOTween.Tweener ourTween;
    private NewBuildings m_BuildingsDatabase;

    //list of the buildings for this building
    public GameObject[] buildingLevels = new GameObject[3];

    private string currentBuildingName = string.Empty;
    /// <summary>
    /// Index into buildingLevels of the level now shown. It stays -1 until a purchase is found in
    /// Start or arrives through OnBuildingPurchased.
    /// </summary>
    private int currentBuildingIdx = -1;

    /// <summary>
    /// The result is in the building's local space. It adds the collider centre on x and y, then
    /// half the collider height, so z is left at the building's own z. Example: a position of
    /// (10,20,0) with centre (0,5,0) and height 40 gives (10,45,0).
    /// </summary>
    private Vector3 getTopOfBuilding(GameObject building)
    {
        Vector3 pos = building.transform.localPosition;
        BoxCollider col = building.GetComponent<MapBuildingView>().GetCollider();

        //add the center position
        pos.x += col.center.x;
        pos.y += col.center.y;

        //add the half our of size
        pos.y += col.size.y * 0.5f;

        return pos;
    }

    /// <summary>
    /// Unlike getTopOfBuilding, this adds the full collider centre, including z.
    /// </summary>
    private Vector3 getCenterOfBuilding(GameObject building)
    {
        Vector3 pos = building.transform.localPosition;
        BoxCollider col = building.GetComponent<MapBuildingView>().GetCollider();

        return pos + col.center;
    }

    /// <summary>
    /// Needs a shown level, because buildingLevels[currentBuildingIdx] is indexed directly and -1
    /// is out of range.
    /// </summary>
    public void StartHover()
    {
        //get the highlight onto the correct position
        Vector3 wantedPosition = getTopOfBuilding(buildingLevels[currentBuildingIdx]);
        // Places the tooltip 50 units above the collider's top edge.
        wantedPosition.y += 50.0f;
        toolTip.transform.localPosition = wantedPosition;

        Localize loc = toolTip.GetComponent<Localize>();
        // The building's title label is passed both as the term and as the second SetTerm
        // argument. OnLocalize then refreshes the text at once.
        loc.SetTerm(m_BuildingsDatabase.GetBuilding(currentBuildingName).titleLabel, m_BuildingsDatabase.GetBuilding(currentBuildingName).titleLabel);
        loc.OnLocalize();

        TweenAlpha.Begin(toolTip, 0.3f, 1.0f);

        buildingLevels[currentBuildingIdx].GetComponent<MapBuildingView>().ShowUpgrade();
    }

    public void EndHover()
    {
        TweenAlpha.Begin(toolTip, 0.3f, 0.0f);

        buildingLevels[currentBuildingIdx].GetComponent<MapBuildingView>().HideUpgrade();
    }

    private void CenterCamera(GameObject target, float timer = 0.5f)
    {
    }

    /// <summary>
    /// Particles are optional, so a slot without a particle system only swaps the building.
    /// </summary>
    private void playParticlesAtCenter()
    {
        if (!particles)
            return;

        //get center of the building
        particles.transform.localPosition = getCenterOfBuilding(buildingLevels[currentBuildingIdx]);

        particles.Play();
    }


    //local message, so not publically accessibe to other classes.  Only this map controller
    private void OnBuildingPurchased(buildingData newBuilding)
    {
        //find the building name in our list
        for (int i = buildingLevels.Length - 1; i >= 0; i--)
        {
            // Searches from the last level down and matches the purchased building by GameObject
            // name. Only the first match counts, because of the break.
            string buildingName = buildingLevels[i].name;

            if (newBuilding.name == buildingName)
            {
                //remove the old building if there was one
                if (currentBuildingIdx != -1)
                    buildingLevels[currentBuildingIdx].GetComponent<MapBuildingView>().Hide(true);

                //set the name and index for this building
                currentBuildingIdx = i;
                currentBuildingName = buildingName;

                //turn on the building
                buildingLevels[currentBuildingIdx].GetComponent<MapBuildingView>().Show(true);

                playParticlesAtCenter();
                SoundManager.PlaySFX(SoundManager.LoadFromGroup("PurchaseBuilding"));
                break;
            }
        }
    }

    // Use this for initialization
    private void Start()
    {
        // Needs a scene object named "Databases" that carries a Databases component.
        m_BuildingsDatabase = GameObject.Find("Databases").GetComponent<Databases>().buildingsDatabase;

        //set our current building
        currentBuildingIdx = -1;
        currentBuildingName = string.Empty;

        // Walking from the highest level down means the highest purchased level is the one shown.
        // Levels below it stay hidden by their own MapBuildingView.Start.
        for (int i = buildingLevels.Length - 1; i >= 0; i--)
        {
            string buildingName = buildingLevels[i].name;
            if (m_BuildingsDatabase.IsPurchased(m_BuildingsDatabase.GetBuilding(buildingName)))
            {
                currentBuildingIdx = i;
                currentBuildingName = buildingName;
                //turn on the building
                buildingLevels[currentBuildingIdx].GetComponent<MapBuildingView>().Show(false);
                break;
            }
        }
    }

    /// <summary>
    /// Matches the shop building to a level by name. For level 0 with HasDependencies true, it
    /// fades in a faint preview of the unbuilt building. For a higher level it glows whichever
    /// level is now shown, not the matched one. Nothing happens if no level is shown.
    /// </summary>
    internal void StartHoverOver(buildingData cBuilding)
    {
        int length = buildingLevels.Length-1;
        for (int i = length; i >= 0; i-- )
        {
            string buildingName = buildingLevels[i].name;

            if (cBuilding.name == buildingName)
            {
                if (i == 0)
                {
                    if (m_BuildingsDatabase.HasDependencies(cBuilding))
                    {
                        buildingLevels[i].GetComponent<MapBuildingView>().ShowFirst();
                    }
                }
                else if (currentBuildingIdx != -1)
                {
                    buildingLevels[currentBuildingIdx].GetComponent<MapBuildingView>().ShowUpgrade();
                }
            }
        }
    }


    /// <summary>
    /// Undoes StartHoverOver in the same way: level 0 fades its preview out, and higher levels
    /// remove the glow from the shown level.
    /// </summary>
    internal void EndHoverOver(buildingData cBuilding)
    {
        int length = buildingLevels.Length-1;
        for (int i = length; i >= 0; i-- )
        {
            string buildingName = buildingLevels[i].name;

            if (cBuilding.name == buildingName)
            {
                if (i == 0)
                {
                    if (m_BuildingsDatabase.HasDependencies(cBuilding))
                    {
                        buildingLevels[i].GetComponent<MapBuildingView>().HideFirst();
                    }
                }
                else if (currentBuildingIdx != -1)
                {
                    buildingLevels[currentBuildingIdx].GetComponent<MapBuildingView>().HideUpgrade();
                }
            }
        }
    }
}
