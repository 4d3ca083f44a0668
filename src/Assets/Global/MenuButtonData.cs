// 这是菜单按钮的数据类的定义
public class MenuButtonData
{
	public int m_nButtonId;
	public string m_strName;
	public MenuButtonData()
	{
		m_nButtonId = 0;
		// Empty string rather than null, so a default-built button never has a null name.
		m_strName = string.Empty;
	}// End of function MenuButtonData

	public MenuButtonData(int nId, string strName)
	{
		m_nButtonId = nId;
		m_strName = strName;
	}
}// End of class MenuButtonData
