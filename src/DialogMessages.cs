/*
 * Maps a download failure state to a fixed Korean error text and shows it in a message dialog with
 * the Ok2 button layout.
 */
using UnityEngine;

public class DialogMessages
{
	public static void ShowOkErrorByKind(DownloadState kind)
	{
		MessageButtons buttons = MessageButtons.Ok2;
		string message = string.Empty;
		switch (kind)
		{
		case DownloadState.FindFile:
			message = "파일이 없습니다.";
			break;
		case DownloadState.Checksum:
			message = "Checksum 오류입니다.";
			break;
		case DownloadState.LoadConfig:
			message = "설정 파일을 불러올 수 없습니다.";
			break;
		case DownloadState.SaveConfig:
			message = "설정 파일을 저장할 수 없습니다.";
			break;
		case DownloadState.Reset:
			message = "설정 초기화에 실패했습니다.";
			break;
		case DownloadState.FindSDCard:
			message = "SD카드를 찾을 수 없습니다.";
			break;
		case DownloadState.FindData:
			message = "블랙박스 데이터를 찾을 수 없습니다.";
			break;
		// Any state not listed returns early, so no dialog opens.
		default:
			return;
		}
		SceneMsg.Open(buttons, message, string.Empty, null);
	}
}
