// Stands in for MFC's CDialog::Create(LPCTSTR, CWnd*), which bxp (CDialog::Create(UINT)) reaches
// with the template id narrowed to 16 bits, as MAKEINTRESOURCE passes it.
internal partial class Module1
{
	/// <summary>
	/// No dialog template or window exists here, so creation fails and answers FALSE, as MFC's
	/// Create does when no template is found.
	/// </summary>
	internal static unsafe int bxp(CDialog* b, ushort nIDTemplate, CWnd* pParentWnd)
	{
		return 0;
	}
}
