/*
 * Appends the app's persistent data folder path to a UI label at startup.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Paroxe.PdfRenderer.Examples
{
	public class ShowPersistentData : UIBehaviour
	{
		[SerializeField]
		private Text m_Notice;

		protected override void Start()
		{
			base.Start();
			// Appends rather than replaces, so the label's existing text stays before the path.
			m_Notice.text += " " + Application.persistentDataPath;
		}
	}

}
