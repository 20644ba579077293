using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Paroxe.PdfRenderer.Internal.Viewer
{
    public class PDFViewerLeftPanelScrollbar : UIBehaviour
    {
        private CanvasGroup _CanvasGroup;
        private Scrollbar _Scrollbar;

        protected override void OnTransformParentChanged()
        {
            _Scrollbar = GetComponent<Scrollbar>();
            _CanvasGroup = GetComponent<CanvasGroup>();
        }

        protected override void OnDisable()
        {
            _Scrollbar = GetComponent<Scrollbar>();
            _CanvasGroup = GetComponent<CanvasGroup>();
        }

#if UNITY_EDITOR
        protected override void OnValidate()
        {
            _Scrollbar = GetComponent<Scrollbar>();
            _CanvasGroup = GetComponent<CanvasGroup>();
        }
#endif

        protected override void Start()
        {
            _Scrollbar = GetComponent<Scrollbar>();
            _CanvasGroup = GetComponent<CanvasGroup>();
        }

        protected override void OnCanvasGroupChanged()
        {
            _Scrollbar = GetComponent<Scrollbar>();
            _CanvasGroup = GetComponent<CanvasGroup>();
        }

        protected override void OnDidApplyAnimationProperties()
        {
            _Scrollbar = GetComponent<Scrollbar>();
            _CanvasGroup = GetComponent<CanvasGroup>();
        }

        protected override void OnBeforeTransformParentChanged()
        {
            _Scrollbar = GetComponent<Scrollbar>();
            _CanvasGroup = GetComponent<CanvasGroup>();
        }

        protected override void Awake()
        {
            _Scrollbar = GetComponent<Scrollbar>();
            _CanvasGroup = GetComponent<CanvasGroup>();
        }

        protected override void OnCanvasHierarchyChanged()
        {
            _Scrollbar = GetComponent<Scrollbar>();
            _CanvasGroup = GetComponent<CanvasGroup>();
        }

        private void LateUpdate()
        {
            if (_Scrollbar.size >= 0.98f && _CanvasGroup.alpha != 0f)
            {
                _CanvasGroup.alpha = 0;
            }
            else if (_Scrollbar.size < 0.98f && _CanvasGroup.alpha != 1f)
            {
                _CanvasGroup.alpha = 1;
            }
        }

        protected override void OnDestroy()
        {
            _Scrollbar = GetComponent<Scrollbar>();
            _CanvasGroup = GetComponent<CanvasGroup>();
        }

        protected override void OnRectTransformDimensionsChange()
        {
            _Scrollbar = GetComponent<Scrollbar>();
            _CanvasGroup = GetComponent<CanvasGroup>();
        }

        protected override void OnEnable()
        {
            _Scrollbar = GetComponent<Scrollbar>();
            _CanvasGroup = GetComponent<CanvasGroup>();
        }
    }
}
