/*
 * Runs a report scene that shows a PDF page, collects a memo and dispatches button clicks by
 * GameObject name. Start finds the named child objects, including inactive ones, and wires every
 * Button to OnClick and every InputField to OnMemoEndEdit. Update resizes the panels to the screen
 * each frame and keeps memoText in step with the memo's displayed text. Sending the memo or
 * switching the form reloads the PDF viewer, while the print and close paths may pause video and
 * then unload this scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Paroxe.PdfRenderer;

public class SceneReport : MonoBehaviour {
	RectTransform mainPanel;

	RectTransform pageContainer;

	RectTransform printerPanel;

	string memoText = string.Empty;

	PDFViewer pdfViewer;

	InputField memoInput;

	Button itemButton;

	static List<Button> itemButtons = new List<Button>();

	private void Start()
	{
		// Passing true includes inactive children, so the item button and printer panel are found
		// even when hidden.
		RectTransform[] rects = GetComponentsInChildren<RectTransform>(true);
		for (int i = 0; i < rects.Length; i++)
		{
			if (rects[i].name == "PanelMain")
			{
				mainPanel = rects[i];
			}
			else if (rects[i].name == "PageContainer")
			{
				pageContainer = rects[i];
			}
			else if (rects[i].name == "PDFViewer")
			{
				pdfViewer = rects[i].GetComponent<PDFViewer>();
			}
			else if (rects[i].name == "InputMemo")
			{
				memoInput = rects[i].GetComponent<InputField>();
			}
			else if (rects[i].name == "ButtonItem")
			{
				itemButton = rects[i].GetComponent<Button>();
				itemButton.gameObject.SetActive(false);
			}
			else if (rects[i].name == "PanelPrinter")
			{
				printerPanel = rects[i];
				printerPanel.gameObject.SetActive(false);
			}
		}

		Button[] buttons = GetComponentsInChildren<Button>(true);
		for (int i = 0; i < buttons.Length; i++)
		{
			Button button = buttons[i];
			button.onClick.AddListener(delegate ()
			{
				OnClick(button);
			});
		}

		InputField[] inputs = GetComponentsInChildren<InputField>(true);
		for (int i = 0; i < inputs.Length; i++)
		{
			InputField input = inputs[i];
			// Existing end-edit listeners are cleared first, so editing triggers only
			// OnMemoEndEdit.
			input.onEndEdit.RemoveAllListeners();
			input.onEndEdit.AddListener(delegate (string value)
			{
				OnMemoEndEdit(input);
			});
		}

		TextTranslator.ApplyEscapedNewlineTranslation(gameObject);
		pdfViewer.LoadDocument(0);
	}

	void OnClick(Button button)
	{
		// Buttons are matched by GameObject name, so renaming one in the scene silently drops its
		// action.
		if (button.name == "ButtonOpenPrint")
		{
			ReportExporter.LaunchReportPrinter(string.Empty);
			if (SceneMain.Instance().IsPrevPlayMode())
			{
				SceneMain.Instance().PauseVideo();
			}
			SceneManager.UnloadSceneAsync("SceneReport");
		}
		else if (button.name == "ButtonSwitch")
		{
			ReportExporter.ExportAccidentFormReportAlt();
			pdfViewer.LoadDocument(0);
		}
		else if (button.name == "ButtonEnter")
		{
			// memoText still holds the trimmed text from the last Update, so clearing the field
			// here does not empty what gets sent.
			memoInput.text = string.Empty;
			ReportExporter.SendAccidentFormReport(memoText);
			pdfViewer.LoadDocument(0);
		}
		else if (button.name == "ButtonClose")
		{
			if (SceneMain.Instance().IsPrevPlayMode())
			{
				SceneMain.Instance().PauseVideo();
			}
			SceneManager.UnloadSceneAsync("SceneReport");
		}
		else if (button.name == "ButtonBack")
		{
			printerPanel.gameObject.SetActive(false);
		}
		else if (button.name == "ButtonItem")
		{
			// Passes the clicked item's label text to the printer launcher.
			ReportExporter.LaunchReportPrinter(button.transform.Find("Text").GetComponent<Text>().text);
			if (SceneMain.Instance().IsPrevPlayMode())
			{
				SceneMain.Instance().PauseVideo();
			}
			SceneManager.UnloadSceneAsync("SceneReport");
		}
	}

	public void TextFieldSelect(Text label)
	{
		label.text = string.Empty;
	}

	public void TextFieldDeSelect(Text label)
	{
		label.text = TextTranslator.TranslateEscapedNewline("메모를 입력하세요");
	}

	private void Update()
	{
		// With a screen height of 1080 and scale 1, height is 1040 and width is 624. The container
		// is then 584 by 882, and the page is 617.4 by 882.
		float height = (Screen.height - 40) / transform.GetComponent<RectTransform>().localScale.y;
		float width = height * 0.6f;
		mainPanel.sizeDelta = new Vector2(width, height);
		pageContainer.sizeDelta = new Vector2(width - 40, height - 158);
		RectTransform page = pageContainer.Find("Page").GetComponent<RectTransform>();
		page.sizeDelta = new Vector2((height - 158) * 700 / 1000, height - 158);
		page.anchoredPosition = new Vector2(0, 0);
		if (memoInput != null)
		{
			string memo = memoInput.transform.Find("Text").GetComponent<Text>().text;
			memo = memo.Trim();
			memoText = memo;
		}
	}

	void OnMemoEndEdit(InputField input)
	{
		// Sends only when Return ends the edit, so clicking away keeps the memo unsent.
		if (Input.GetKeyDown(KeyCode.Return))
		{
			memoInput.text = string.Empty;
			ReportExporter.SendAccidentFormReport(memoText);
			pdfViewer.LoadDocument(0);
		}
	}
}
