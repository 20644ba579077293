/*
 * Builds and runs one row of a collapsible bookmark outline in Unity UI. Initilize fills the row
 * from a PdfBookmark and clones its own GameObject once for each child, recursing, so the whole
 * tree ends up as flat siblings under one parent, each indented by depth. Expanding calls SetState
 * on the direct children, which fades rows in when shown and hides whole subtrees when collapsed.
 * Update waits one frame after setup, sizes the row to its title, hides non-root rows, then keeps
 * the connector lines sized every frame. Clicking moves the viewer's single highlight to this row,
 * and a second click within half a second also toggles expansion.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Paroxe.PdfRenderer.Internal.Viewer
{
public class PDFBookmarkListItem : UIBehaviour
{
    public Sprite m_CollapseSprite;
    public Image m_ExpandImage;
    public Sprite m_ExpandSprite;
    public Image m_Highlighted;
    public RectTransform m_HorizontalLine;
    public RectTransform m_Internal;
    public RectTransform m_NextSibling;
    public Text m_Title;
    public RectTransform m_VerticalLine;
    public RectTransform m_VerticalLine2;
    private CanvasGroup m_CanvasGroup;
    private bool m_Expanded;
    private bool m_GrowSizeWhenRepositioning;
    private bool m_IsOutline;
    private float m_LastClickedTime;
    private LayoutElement m_LayoutElement;
    private PdfBookmark m_PDFBookmark;
    private RectTransform m_RectTransform;
    /// <summary>
    /// Countdown set to 1 by Initilize. The next Update lowers it to 0, the one after runs the
    /// one-time layout and sets -1, and after that it stays at -2.
    /// </summary>
    private int m_ResizeIn;
    /// <summary>
    /// Direct child rows created in Initilize, in bookmark order.
    /// </summary>
    private System.Collections.Generic.List<PDFBookmarkListItem> _items;

    /// <summary>
    /// Instantiate on an active object runs OnEnable at once, so a clone's CanvasGroup exists
    /// before Initilize sets its alpha.
    /// </summary>
    protected override void OnEnable()
    {
    this.m_RectTransform = transform as RectTransform;
    this.m_LayoutElement = GetComponent<LayoutElement>();
    this.m_CanvasGroup = GetComponent<CanvasGroup>();
    if(this.m_CanvasGroup == null)
    {
      this.m_CanvasGroup = base.gameObject.AddComponent<CanvasGroup>();
      this.m_CanvasGroup.interactable = true;
      this.m_CanvasGroup.blocksRaycasts = true;
    }
    this.m_CanvasGroup.alpha = 1f;
    }

    /// <summary>
    /// The row is activated first, because a coroutine cannot start on an inactive GameObject.
    /// </summary>
    public void SetState(bool state)
    {
      gameObject.SetActive(state);
      if(state == true)
      {
        StartCoroutine(FadeIn());
      }
      // A row shown with children of its own gets the collapsed look: vertical line hidden and the
      // expand sprite.
      if(_items.Count > 0)
      {
        m_VerticalLine.gameObject.SetActive(!state);
        m_ExpandImage.sprite = !state ? m_CollapseSprite : m_ExpandSprite;
      }
      // Only hiding recurses, so collapsing removes grandchildren too, while expanding shows
      // direct children only.
      if(state == false)
      {
        var i = _items.GetEnumerator();
        while(i.MoveNext())
        {
          i.Current.SetState(state);
        }
      }
    }

    public void OnExpandButton()
    {
    if(this.m_PDFBookmark.ChildCount > 0)
    {
      m_Expanded = !m_Expanded;
      m_VerticalLine.gameObject.SetActive(m_Expanded);
      m_ExpandImage.sprite = m_Expanded ? m_CollapseSprite : m_ExpandSprite;
      var i = _items.GetEnumerator();
      while(i.MoveNext())
      {
        i.Current.SetState(m_Expanded);
      }
    }
    }

    /// <summary>
    /// Uses fixedTime as the double-click clock: clicks at 3.0 and 3.3 differ by 0.3, which is
    /// under 0.5, so the row toggles.
    /// </summary>
    public void OnItemClicked()
    {
    if(Time.fixedTime - m_LastClickedTime < 0.5f)
    {
      this.OnExpandButton();
    }
    m_LastClickedTime = Time.fixedTime;
    // The viewer keeps the one highlighted image, so the previous row's highlight is turned off
    // before this one is shown.
    var viewer = GetComponentInParent<PDFBookmarksViewer>();
    if(viewer.m_LastHighlightedImage != null)
    {
      viewer.m_LastHighlightedImage.gameObject.SetActive(false);
    }
    m_Highlighted.gameObject.SetActive(true);
    viewer.m_LastHighlightedImage = m_Highlighted;
    m_PDFBookmark.NotifyOwnerSelf();
    }

    private void Update() {
    if(this.m_IsOutline && this.m_ResizeIn == 0)
    {
      this.m_LayoutElement.preferredHeight = this.m_Title.preferredHeight + 20f;
      if(this.m_VerticalLine.gameObject.activeInHierarchy)
      {
        this.m_VerticalLine.sizeDelta = new Vector2(1f, m_LayoutElement.preferredHeight);
      }
      if(m_PDFBookmark.IsRoot == false)
      {
        this.gameObject.SetActive(false);
      }
      this.m_ResizeIn = -1;
    }
    else if(m_ResizeIn > 0)
    {
      m_ResizeIn--;
    }
    // Runs on every frame from the first layout pass on.
    if(m_IsOutline == true && m_ResizeIn <= -1)
    {
      m_LayoutElement.preferredHeight = m_Title.preferredHeight + 20f;
      if(m_VerticalLine.gameObject.activeInHierarchy == true)
      {
        m_VerticalLine.sizeDelta = new Vector2(1f, m_LayoutElement.preferredHeight);
      }
      if(m_NextSibling != null)
      {
        if(m_VerticalLine2.gameObject.activeInHierarchy == true)
        {
          // Stretches the second line down to the next sibling, for example from y -40 to y -120
          // gives a height of 80.
          float yDistance = Mathf.Abs(m_NextSibling.anchoredPosition.y - m_RectTransform.anchoredPosition.y);
          m_VerticalLine2.sizeDelta = new Vector2(1f, yDistance);
        }
      }
      else if(m_VerticalLine2.gameObject.activeInHierarchy == true)
      {
        m_VerticalLine2.gameObject.SetActive(false);
      }
      if(m_ResizeIn == -1)
      {
        m_ResizeIn = -2;
      }
    }
    }

    public void Initilize(PdfBookmark bookmark, int depth, bool isLast) {
      this._items = new System.Collections.Generic.List<PDFBookmarkListItem>();
      this.m_GrowSizeWhenRepositioning = isLast;
      this.m_PDFBookmark = bookmark;
      this.m_HorizontalLine.gameObject.SetActive(true);
      this.m_VerticalLine.gameObject.SetActive(false);
      this.m_VerticalLine2.gameObject.SetActive(true);
      this.m_ExpandImage.gameObject.SetActive(true);
      // A root leaf gets no connector or expander. A node with children gets both. A non-root leaf
      // gets a connector moved 6 units right and no expander.
      if (this.m_PDFBookmark.IsRoot && this.m_PDFBookmark.ChildCount == 0) {
        this.m_HorizontalLine.gameObject.SetActive(false);
        this.m_ExpandImage.gameObject.SetActive(false);
      } else if (this.m_PDFBookmark.ChildCount > 0) {
        this.m_HorizontalLine.gameObject.SetActive(true);
        this.m_ExpandImage.gameObject.SetActive(true);
      } else if (!this.m_PDFBookmark.IsRoot) {
        this.m_HorizontalLine.gameObject.SetActive(true);
        var offsetMin = this.m_HorizontalLine.offsetMin;
        offsetMin.x += 6f;
        this.m_HorizontalLine.offsetMin = offsetMin;
        if (!this.m_GrowSizeWhenRepositioning) {
          this.m_VerticalLine2.gameObject.SetActive(true);
        }
        this.m_ExpandImage.gameObject.SetActive(false);
      }
      this.m_Title.text = this.m_PDFBookmark.ReadTitle();
      // The object name keeps at most the first 24 characters of the title.
      this.name = this.m_Title.text.Substring(0, Mathf.Min(24, this.m_Title.text.Length));
      for (var i = 0; i < this.m_PDFBookmark.ChildCount; i++) {
        var childBookmark = this.m_PDFBookmark.GetChildAtIndex(i);
        // The clone copies this row's current state, and its own Initilize call below resets it.
        var gameObject = Instantiate(base.gameObject);
        var component = gameObject.GetComponent<PDFBookmarkListItem>();
        this._items.Add(component);
        var transform = gameObject.transform as RectTransform;
        // Children share this row's parent, so the outline stays flat instead of nested.
        transform.SetParent(base.transform.parent, false);
        transform.localScale = Vector3.one;
        transform.anchorMin = new Vector2(0f, 1f);
        transform.anchorMax = new Vector2(0f, 1f);
        transform.offsetMin = Vector2.zero;
        transform.offsetMax = Vector2.zero;
        component.Initilize(childBookmark, depth + 1, i == this.m_PDFBookmark.ChildCount - 1);
        // At the top level, children start transparent.
        if (depth == 0) {
          base.StartCoroutine(this.FadeIn());
          component.m_CanvasGroup.alpha = 0f;
        }
      }
      // The last child keeps a null m_NextSibling.
      for (var j = 0; j < this._items.Count - 1; j++) {
        this._items[j].m_NextSibling = this._items[j + 1].gameObject.transform as RectTransform;
      }
      // Indents 20 units per level, so depth 3 gives 60.
      this.m_Internal.offsetMin = new Vector2(20f * depth, this.m_Internal.offsetMin.y);
      this.m_IsOutline = true;
      this.m_ResizeIn = 1;
    }

    /// <summary>
    /// Keeps the row invisible for about one 60th of a second before making it opaque.
    /// </summary>
    private IEnumerator FadeIn()
    {
      this.m_CanvasGroup.alpha = 0f;
      yield return new WaitForSeconds(1f / 60f);
      this.m_CanvasGroup.alpha = 1f;
    }
}
}
