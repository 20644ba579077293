/*
 * Shows a sized tip image once 0.75 seconds pass after a delay is started. Methods that set showIt
 * and stamp time start that delay. Update checks each frame and, when the delay has passed with
 * showIt still set, sizes the ImageTip child and its Text to the text's preferred width, clears
 * the flag and activates the tip. Methods that clear showIt cancel a pending show, and OnExit also
 * hides the tip.
 */
using UnityEngine;
 using UnityEngine.Events;
 using UnityEngine.EventSystems;
 using UnityEngine.UI;
 
 public class ToolTip : MonoBehaviour {
 
 	/// <summary>
 	/// Pending show request; only OnEnter, StartShowDelay, RestartShowDelay, ShowTextUse and
 	/// ShowHwStateTip set it true.
 	/// </summary>
 	private bool showIt = false;
 	/// <summary>
 	/// Time.time when the delay began; ShowTextUse and ShowHwStateTip leave it unchanged, so they
 	/// count from the last stamp.
 	/// </summary>
 	private float time;
 	
 
 	// Use this for initialization
 	void Start () {
 		
 	}
 	
 	// Update is called once per frame
 	void Update () {
 		// With time stamped at 3.0, the tip appears on the first frame where Time.time exceeds
 		// 3.75.
 		if(showIt && Time.time - time > 0.75f){
 			RectTransform rect = (RectTransform) this.gameObject.transform.Find("ImageTip");  
 			// The height stays at 26; the width set here is replaced below.
 			rect.sizeDelta = new Vector2(90f, 26f);
 			
 			Text text0 = rect.Find("Text").GetComponent<Text>();
 			if (text0 == null) {return;}
 			text0.fontSize = 18;
 			// Overflow modes keep the text from wrapping, so preferredWidth measures it on one
 			// line.
 			text0.horizontalOverflow = HorizontalWrapMode.Overflow;
 			text0.verticalOverflow = VerticalWrapMode.Overflow;
 			
 			float width = text0.GetComponent<Text>().preferredWidth;
 			// Adds 4 units of padding per side, so a text width of 100 gives an image 108 wide.
 			rect.sizeDelta = new Vector2(width+8f, rect.sizeDelta.y);
 			
           	rect = (RectTransform) text0.GetComponent<RectTransform>();
           	rect.sizeDelta = new Vector2(width, rect.sizeDelta.y);
 			// Clearing the flag makes this block run once per request.
 			showIt = false;
 			((Transform) ((Transform) this.gameObject.transform.Find("ImageTip"))).gameObject.SetActive(true); 
 		}
 	}
 	
 	public void ShowTextUse(){
 		showIt = true;
 		((Transform) ((Transform) this.gameObject.transform.Find("TextUse"))).gameObject.SetActive(true);
 	}
 	
 	public void HideToggleDay(){
 		showIt = false;
 		((Transform) ((Transform) this.gameObject.transform.Find("ToggleDay"))).gameObject.SetActive(false);
 	}
 	
 	public void HideDropSpeed(){
 		showIt = false;
 		((Transform) ((Transform) this.gameObject.transform.Find("DropSpeed"))).gameObject.SetActive(false);
 	}
 	
 	public void HideSceneHistory(){
 		showIt = false;
 		((Transform) ((Transform) this.gameObject.transform.Find("SceneHistory"))).gameObject.SetActive(false);
 	}
 	
 	public void HideButtonClose(){
 		// This sets showIt to false, so hiding the close button cancels any pending showing of
 		// the label.
 		showIt = false;
 		((Transform) ((Transform) this.gameObject.transform.Find("ButtonClose"))).gameObject.SetActive(false);
 	}
 	
 	public void OnEnter(){
 		// Restamping restarts the full 0.75 second delay.
 		showIt = true;
 		time = Time.time;
 	}
 	
 	public void StartShowDelay(){
 		showIt = true;
 		time = Time.time;
 	}
 	
 	public void RestartShowDelay(){
 		showIt = true;
 		time = Time.time;
 	}
 	
 	public void RestartIdleTimer(){
 		// This cancels a pending show but leaves an already visible tip active.
 		showIt = false;
 		time = Time.time;
 	}
 	
 	public void CancelTipTimer(){
 		showIt = false;
 		time = Time.time;
 	}
 	
 	public void ClearTipTimer(){
 		showIt = false;
 		time = Time.time;
 	}
 	
 	public void RestartPointerTimer(){
 		showIt = false;
 		time = Time.time;
 	}
 	
 	public void RestartTipTimer(){
 		showIt = false;
 		time = Time.time;
 	}
 	
 	public void RestartHideDelay(){
 		showIt = false;
 		time = Time.time;
 	}
 	
 	public void RestartHoverTimer(){
 		showIt = false;
 		time = Time.time;
 	}
 	
 	public void ShowHwStateTip(){
 		showIt = true;
 		((Transform) ((Transform) this.gameObject.transform.Find("avcodec-hw-state"))).gameObject.SetActive(true);
 	}
 	
 	public void OnExit(){
 		// Hides the tip at once and cancels any pending show.
 		showIt = false;
 		((Transform) ((Transform) this.gameObject.transform.Find("ImageTip"))).gameObject.SetActive(false);
 	}
 	
 	public void StopTipTimer(){
 		showIt = false;
 		time = Time.time;
 	}
 }
