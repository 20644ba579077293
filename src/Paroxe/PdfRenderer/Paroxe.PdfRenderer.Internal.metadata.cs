/*
 * Holds a PDF file's raw bytes and an optional password as a Unity ScriptableObject, so both are
 * serialized with the asset and can be assigned in the editor or from code. Every accessor reads
 * or writes one of the same two fields: the password getters, setters and the Password property
 * all go through m_Password, and the content setters all replace m_FileContent. No method
 * validates, copies or transforms its value. Whichever setter ran last therefore decides what
 * every getter and the public fields return, and callers may use any alias interchangeably.
 */
using UnityEngine;

namespace Paroxe.PdfRenderer
{
/// <summary>
/// Deriving from ScriptableObject means instances live as Unity objects, created through Unity
/// rather than with new, and their serialized fields persist with the asset.
/// </summary>
public class PDFAsset : ScriptableObject {
	/// <summary>
	/// Public fields are serialized by Unity already, and the attribute makes that explicit. The
	/// array is held by reference, so code that mutates the array it assigned changes the asset's
	/// content in place.
	/// </summary>
	[SerializeField]
	public byte[] m_FileContent;
	/// <summary>
	/// Written by every password setter and the Password property, and read by every password
	/// getter; it is serialized with the asset, so the value is saved wherever the asset is saved.
	/// </summary>
	[SerializeField]
	public string m_Password;
	/// <summary>
	/// The property and all Get/Set password methods are views of m_Password, so a change through
	/// one is visible through the others at once; e.g. SetPasswordKey("a") makes both
	/// GetPasswordRaw() and Password return "a".
	/// </summary>
	public string Password { get { return m_Password; } set { m_Password = value; } }

	/// <summary>
	/// Returns the field as it stands with no null check, so callers must handle null when nothing
	/// has assigned a value.
	/// </summary>
	public string GetPasswordValue()
	{
		return m_Password;
	}

	public string GetPasswordText()
	{
		return m_Password;
	}

	public string GetPasswordSecret()
	{
		return m_Password;
	}

	/// <summary>
	/// Assigns the caller's array reference without copying, so later edits to that array show up
	/// in m_FileContent; passing null clears the content with no error.
	/// </summary>
	public void SetFileContentValue(byte[] content)
	{
		m_FileContent = content;
	}

	/// <summary>
	/// No validation runs, so null or any string replaces the previous password, and the last call
	/// among all password setters wins.
	/// </summary>
	public void SetPasswordValue(string password)
	{
		m_Password = password;
	}

	public string GetPasswordCurrent()
	{
		return m_Password;
	}

	public string GetPasswordStored()
	{
		return m_Password;
	}

	public string GetPasswordCached()
	{
		return m_Password;
	}

	/// <summary>
	/// Same effect as SetFileContentValue; the name suffix does not change behaviour, and every
	/// other content setter overwrites what is stored here.
	/// </summary>
	public void SetFileContentText(byte[] content)
	{
		m_FileContent = content;
	}

	public string GetPasswordEntered()
	{
		return m_Password;
	}

	public string GetPasswordPlain()
	{
		return m_Password;
	}

	public string GetPasswordRaw()
	{
		return m_Password;
	}

	public string GetPasswordKey()
	{
		return m_Password;
	}

	public string GetPasswordPhrase()
	{
		return m_Password;
	}

	public string GetPasswordToken()
	{
		return m_Password;
	}

	public string GetPasswordCopy()
	{
		return m_Password;
	}

	public void SetFileContentSecret(byte[] content)
	{
		m_FileContent = content;
	}

	public void SetPasswordText(string password)
	{
		m_Password = password;
	}

	public void SetFileContentCurrent(byte[] content)
	{
		m_FileContent = content;
	}

	public void SetPasswordSecret(string password)
	{
		m_Password = password;
	}

	public void SetPasswordCurrent(string password)
	{
		m_Password = password;
	}

	public string GetPasswordSnapshot()
	{
		return m_Password;
	}

	public void SetPasswordStored(string password)
	{
		m_Password = password;
	}

	public void SetPasswordCached(string password)
	{
		m_Password = password;
	}

	public void SetPasswordEntered(string password)
	{
		m_Password = password;
	}

	public void SetFileContentStored(byte[] content)
	{
		m_FileContent = content;
	}

	public void SetFileContentCached(byte[] content)
	{
		m_FileContent = content;
	}

	public void SetPasswordPlain(string password)
	{
		m_Password = password;
	}

	public void SetPasswordRaw(string password)
	{
		m_Password = password;
	}

	public string GetPasswordInput()
	{
		return m_Password;
	}

	public void SetFileContentEntered(byte[] content)
	{
		m_FileContent = content;
	}

	public void SetFileContentPlain(byte[] content)
	{
		m_FileContent = content;
	}

	public void SetPasswordKey(string password)
	{
		m_Password = password;
	}

	public void SetPasswordPhrase(string password)
	{
		m_Password = password;
	}

	public void SetPasswordToken(string password)
	{
		m_Password = password;
	}

	public void SetPasswordCopy(string password)
	{
		m_Password = password;
	}

	public void SetPasswordSnapshot(string password)
	{
		m_Password = password;
	}

	public void SetPasswordInput(string password)
	{
		m_Password = password;
	}

	public void SetPasswordSetting(string password)
	{
		m_Password = password;
	}

	public string GetPasswordSetting()
	{
		return m_Password;
	}

	public void SetPasswordData(string password)
	{
		m_Password = password;
	}

	public string GetPasswordData()
	{
		return m_Password;
	}

	public string GetPasswordCredential()
	{
		return m_Password;
	}

	public void SetPasswordCredential(string password)
	{
		m_Password = password;
	}

	public void SetFileContentRaw(byte[] content)
	{
		m_FileContent = content;
	}

	public string GetPasswordCode()
	{
		return m_Password;
	}

	public void SetPasswordCode(string password)
	{
		m_Password = password;
	}

	public string GetPasswordPasscode()
	{
		return m_Password;
	}

	public void SetFileContentKey(byte[] content)
	{
		m_FileContent = content;
	}

	public void SetPasswordPasscode(string password)
	{
		m_Password = password;
	}

	public void SetPasswordLiteral(string password)
	{
		m_Password = password;
	}

	public string GetPasswordLiteral()
	{
		return m_Password;
	}

	public void SetFileContentPhrase(byte[] content)
	{
		m_FileContent = content;
	}

	public void SetPasswordRecord(string password)
	{
		m_Password = password;
	}

	public string GetPasswordRecord()
	{
		return m_Password;
	}

	public void SetPasswordOwner(string password)
	{
		m_Password = password;
	}

	public void SetFileContentToken(byte[] content)
	{
		m_FileContent = content;
	}

	public string GetPasswordOwner()
	{
		return m_Password;
	}

	/// <summary>
	/// Setting the password never touches m_FileContent; the two fields are independent, so
	/// changing one never resets the other.
	/// </summary>
	public void SetPasswordUser(string password)
	{
		m_Password = password;
	}

	public void SetPasswordOpen(string password)
	{
		m_Password = password;
	}

	public void SetPasswordAccess(string password)
	{
		m_Password = password;
	}

	public void SetFileContentCopy(byte[] content)
	{
		m_FileContent = content;
	}

	public void SetPasswordDecrypt(string password)
	{
		m_Password = password;
	}

	public void SetFileContentSnapshot(byte[] content)
	{
		m_FileContent = content;
	}

	public void SetFileContentInput(byte[] content)
	{
		m_FileContent = content;
	}

	public void SetFileContentSetting(byte[] content)
	{
		m_FileContent = content;
	}

	public string GetPasswordUser()
	{
		return m_Password;
	}

	public void SetFileContentData(byte[] content)
	{
		m_FileContent = content;
	}

	public void SetFileContentCredential(byte[] content)
	{
		m_FileContent = content;
	}

	public void SetFileContentCode(byte[] content)
	{
		m_FileContent = content;
	}

	/// <summary>
	/// Only the field's reference changes; strings are immutable, so code already holding the old
	/// password string keeps that old value.
	/// </summary>
	public void SetPasswordUnlock(string password)
	{
		m_Password = password;
	}

	public string GetPasswordOpen()
	{
		return m_Password;
	}

	public void SetFileContentPasscode(byte[] content)
	{
		m_FileContent = content;
	}

	public void SetFileContentLiteral(byte[] content)
	{
		m_FileContent = content;
	}

	public string GetPasswordAccess()
	{
		return m_Password;
	}

	public void SetPasswordAuth(string password)
	{
		m_Password = password;
	}

	public string GetPasswordDecrypt()
	{
		return m_Password;
	}

	public string GetPasswordUnlock()
	{
		return m_Password;
	}

	public string GetPasswordAuth()
	{
		return m_Password;
	}

	public string GetPasswordLock()
	{
		return m_Password;
	}

	public string GetPasswordHash()
	{
		return m_Password;
	}

	public void SetFileContentRecord(byte[] content)
	{
		m_FileContent = content;
	}

	public void SetPasswordLock(string password)
	{
		m_Password = password;
	}

	public string GetPasswordMark()
	{
		return m_Password;
	}

	public string GetPasswordTag()
	{
		return m_Password;
	}

	public void SetPasswordHash(string password)
	{
		m_Password = password;
	}

	public void SetPasswordMark(string password)
	{
		m_Password = password;
	}

	public void SetPasswordTag(string password)
	{
		m_Password = password;
	}

	public void SetPasswordSlot(string password)
	{
		m_Password = password;
	}

	public void SetPasswordHolder(string password)
	{
		m_Password = password;
	}

	public string GetPasswordSlot()
	{
		return m_Password;
	}

	/// <summary>
	/// Replacing the content leaves m_Password untouched, so a password set for the earlier bytes
	/// stays paired with the new bytes.
	/// </summary>
	public void SetFileContentOwner(byte[] content)
	{
		m_FileContent = content;
	}

	public string GetPasswordHolder()
	{
		return m_Password;
	}

	public void SetFileContentUser(byte[] content)
	{
		m_FileContent = content;
	}

	public string GetPasswordBox()
	{
		return m_Password;
	}

	public void SetFileContentOpen(byte[] content)
	{
		m_FileContent = content;
	}

	public void SetFileContentAccess(byte[] content)
	{
		m_FileContent = content;
	}

	public void SetFileContentDecrypt(byte[] content)
	{
		m_FileContent = content;
	}

	public string GetPasswordField()
	{
		return m_Password;
	}

	public void SetPasswordBox(string password)
	{
		m_Password = password;
	}

	public void SetPasswordField(string password)
	{
		m_Password = password;
	}

	public string GetPasswordBuffer()
	{
		return m_Password;
	}

	public string GetPasswordCell()
	{
		return m_Password;
	}

	public void SetFileContentUnlock(byte[] content)
	{
		m_FileContent = content;
	}

	public void SetPasswordBuffer(string password)
	{
		m_Password = password;
	}

	public string GetPasswordBucket()
	{
		return m_Password;
	}

	public void SetPasswordCell(string password)
	{
		m_Password = password;
	}

	public void SetFileContentAuth(byte[] content)
	{
		m_FileContent = content;
	}

	public void SetFileContentLock(byte[] content)
	{
		m_FileContent = content;
	}

	public string GetPasswordSample()
	{
		return m_Password;
	}

	public void SetPasswordBucket(string password)
	{
		m_Password = password;
	}

	public void SetPasswordSample(string password)
	{
		m_Password = password;
	}

	/// <summary>
	/// Password and content setters may be called in any order; nothing here requires one field to
	/// be set before the other.
	/// </summary>
	public void SetPasswordDraft(string password)
	{
		m_Password = password;
	}

	public void SetPasswordFinal(string password)
	{
		m_Password = password;
	}

	public string GetPasswordDraft()
	{
		return m_Password;
	}

	public void SetPasswordActive(string password)
	{
		m_Password = password;
	}

	public void SetFileContentHash(byte[] content)
	{
		m_FileContent = content;
	}

	public string GetPasswordFinal()
	{
		return m_Password;
	}

	public void SetFileContentMark(byte[] content)
	{
		m_FileContent = content;
	}

	public void SetPasswordMain(string password)
	{
		m_Password = password;
	}

	public void SetFileContentTag(byte[] content)
	{
		m_FileContent = content;
	}

	public void SetFileContentSlot(byte[] content)
	{
		m_FileContent = content;
	}

	public string GetPasswordActive()
	{
		return m_Password;
	}

	public void SetFileContentHolder(byte[] content)
	{
		m_FileContent = content;
	}

	public void SetFileContentBox(byte[] content)
	{
		m_FileContent = content;
	}

	public void SetFileContentField(byte[] content)
	{
		m_FileContent = content;
	}

	public string GetPasswordMain()
	{
		return m_Password;
	}

	public void SetFileContentBuffer(byte[] content)
	{
		m_FileContent = content;
	}

	public void SetFileContentCell(byte[] content)
	{
		m_FileContent = content;
	}

	/// <summary>
	/// Like every content setter, this replaces the reference in a single assignment, so readers
	/// see either the old array or the new one and never a mix.
	/// </summary>
	public void SetFileContentBucket(byte[] content)
	{
		m_FileContent = content;
	}
}
}
