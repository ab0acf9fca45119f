/*
 * Relays hover and glow requests to every BuildingController or glow receiver under this object.
 * The shop bar calls StartHoverOver and EndHoverOver, which fan out to each child
 * BuildingController. Each controller decides whether the building belongs to it.
 */
using UnityEngine;

public class BuildingManager : MonoBehaviour
{
    private BuildingController[] listOfBuildings;

    /// <summary>
    /// BroadcastMessage reaches this object and all its children. DontRequireReceiver keeps objects
    /// without GlowUpgrade handlers from raising errors.
    /// </summary>
    public void ObjectHovered(string buildingName, bool isOver)
    {
        Debug.Log("Glow for: " + buildingName);

        if (isOver)
            BroadcastMessage("GlowUpgrade", buildingName, SendMessageOptions.DontRequireReceiver);
        else
            BroadcastMessage("GlowUpgradeStop", buildingName, SendMessageOptions.DontRequireReceiver);
    }

    internal void StartHoverOver(buildingData cBuilding)
    {
        // The child list is looked up again on each call, so controllers added after Start are
        // still reached.
        BuildingController[] list = GetComponentsInChildren<BuildingController>();

        foreach (BuildingController b in list)
        {
            b.StartHoverOver(cBuilding);
        }
    }

    internal void EndHoverOver(buildingData cBuilding)
    {
        BuildingController[] list = GetComponentsInChildren<BuildingController>();

        foreach (BuildingController b in list)
        {
            b.EndHoverOver(cBuilding);
        }
    }


    private void Start()
    {
        listOfBuildings = GetComponentsInChildren<BuildingController>();
    }
}
