/*
 * Changes the dialog box's look to match the speaker name shown in a Text. Each LateUpdate
 * compares the text with the last name seen and acts only when it has changed. A blank name closes
 * the name panel through the Animator's "Open" bool, shrinks the wrapper to nothing and gives the
 * dialog the narrator material. Any other name opens the panel with the default dialog material
 * and that character's name material, or defaultNameBG for names not in the map.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class NameTextMonitor : MonoBehaviour
{

    [SerializeField]
    private Text nameText;
    [SerializeField]
    private RectTransform nameTextWrapper;

    private RectTransform rectTransform;
    private Animator animator;

    [Header("Dialog")]
    public Image dialogBG;
    public Material defaultDialogBG;
    public Material narratorDialogBG;

    [Header("Name")]
    public Image nameBG;
    public Material defaultNameBG;
    public Material AmandaBG;
    public Material BrianBG;
    public Material CraigBG;
    public Material DamienBG;
    public Material HugoBG;
    public Material JosephBG;
    public Material MatBG;
    public Material RobertBG;

    /// <summary>
    /// Keys are matched against the name text exactly as shown, untrimmed and case-sensitive, so
    /// "Mat " falls back to defaultNameBG.
    /// </summary>
    private Dictionary<string, Material> nameMaterials;

    [SerializeField]
    private float resizeSpeed = 0.8f;

    /// <summary>
    /// Set but never read.
    /// </summary>
    private float padding = 62f;

    /// <summary>
    /// Starts empty, so a Text that is blank from the start is not handled until its first change.
    /// </summary>
    private string storedName = string.Empty;

    private void Awake()
    {
        this.nameMaterials = new Dictionary<string, Material>();

        //ADD new Dads here
        this.nameMaterials.Add("Amanda", AmandaBG);
        this.nameMaterials.Add("Brian", BrianBG);
        this.nameMaterials.Add("Craig", CraigBG);
        this.nameMaterials.Add("Damien", DamienBG);
        this.nameMaterials.Add("Hugo", HugoBG);
        this.nameMaterials.Add("Joseph", JosephBG);
        this.nameMaterials.Add("Mat", MatBG);
        this.nameMaterials.Add("Robert", RobertBG);

        this.rectTransform = GetComponent<RectTransform>();
        this.animator = GetComponent<Animator>();
    }

    private void LateUpdate()
    {
        if (this.storedName != this.nameText.text)
        {
            // Whitespace-only names count as blank: "  " closes the panel just as "" does.
            if (this.nameText.text.Trim().Length == 0)
            {
                this.animator.SetBool("Open", false);

                this.nameTextWrapper.localScale = new Vector3(0f, 0f, 1f);

                dialogBG.material = narratorDialogBG;
            }
            else
            {
                if (nameMaterials.ContainsKey(nameText.text))
                {
                    nameBG.material = nameMaterials[nameText.text];
                    // Only mapped characters get _OffsetSpeed set to (-0.01, 0.01), on the
                    // material used for rendering.
                    nameBG.materialForRendering.SetVector("_OffsetSpeed", new Vector4(-.01f, 0.01f, 0, 0));
                }
                else
                {
                    nameBG.material = defaultNameBG;
                }

                this.animator.SetBool("Open", true);

                dialogBG.material = defaultDialogBG;
            }

            // Stores the text, so the check above runs again only when the name changes.
            this.storedName = this.nameText.text;
        }
    }
}
