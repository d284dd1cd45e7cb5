using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Holds the blueprints and anchors used to lay out the builder screen; it has no behaviour of its
/// own.
/// </summary>
public class BuildADadPrefabBuilder : MonoBehaviour
{
	public Part partBluePrint; // Assigned in editor.
	public GameObject goBluePrint; // Assigned in editor.
	public Transform PartLocation; // Assigned in editor.
	public Transform optionAccordionLocation; // Assigned in editor.
	public Transform tabsRoot; // Asisgned in editor.
	public PartPicker partPickerBluePrint;
	public PartPicker partPickerScrollableBluePrint;
	public PartSectionTab tabPrefab;
	public BuildADadController badc;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
