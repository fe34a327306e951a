/*
 * Reads a comma-separated text resource line by line and hands out its cells in order as int,
 * float or string. readText loads the file and takes the row and column counts from the second and
 * third fields of the first line, for example 10 and 3 from a header such as "h,10,3". It then
 * moves to the second line. Each getter returns the current cell and advances a column index that
 * wraps to 0 after the last column. The caller must call NextLine to move on to later lines.
 */
using UnityEngine;

/// <summary>
/// txt文件的读写。
/// </summary>
public class FileXls
{
    int m_nCount;                        //总数
	int m_nRow;							//当前行
	int m_nLine;						//当前列
	TextAsset m_txtFile = null;			//配置文件
	string m_strMyTxt;					//当前文件内容
	string[] m_strLineArray;			//一行的内容
	string[] m_strList;					//同一行不同列的内容
	int m_nIndex;						//当前同一行不同位置的位置 
										
    /// <summary>
    /// 读取txt文件。
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public bool readText(string path)
    {        
        m_txtFile = (TextAsset)Resources.Load(path, typeof(TextAsset));
        if (m_txtFile != null)           //读文件
        {
            m_strMyTxt = m_txtFile.text;
            // Splits on CRLF, LF or CR line endings alike.
            m_strLineArray = m_strMyTxt.Split(new string[] { "\r\n", "\n", "\r" }, System.StringSplitOptions.None);
            // The header's first field is never read.
            string[] header = m_strLineArray[0].Split(',');
            m_nCount = int.Parse(header[1]);                                   //记录行数
            m_nLine = int.Parse(header[2]);                                    //记录列数
            m_strList = null;
            // Reading starts at the second line, also when the object has read another file before.
            m_nRow = 0;
            NextLine();
            return true;
        }
        return false;
    }
    public int GetCount()
    {
        return m_nCount;
    }
    /// <summary>
    /// Returns 0 before any line has been split. With 3 columns, successive calls read cells 0, 1
    /// and 2, and a fourth call reads cell 0 of the same line again unless NextLine was called.
    /// </summary>
    public int TextGetInt()
    {
        if (m_strList == null)
            return 0;
        int value = -1;
        if (m_nIndex > -1 && m_nIndex < m_nLine)
        {
            value = int.Parse(m_strList[m_nIndex]);             //得到相应行列数内容
                                                                
        }
        
        m_nIndex++;
        if (m_nIndex > m_nLine - 1)
        {
            m_nIndex = 0;
        }
        return value;
    }

    public float TextGetFloat()
    {
        if (m_strList == null)
            return 0;
        float value = 4;
        if (m_nIndex > -1 && m_nIndex < m_nLine)
        {
            // Invariant culture makes "1.5" parse the same on every system locale.
            value = float.Parse(m_strList[m_nIndex], System.Globalization.CultureInfo.InvariantCulture);           //得到相应行列数内容
                                                                 
        }
        
        m_nIndex++;
        if (m_nIndex > m_nLine - 1)
        {
            m_nIndex = 0;
        }
        return value;
    }

    public string TextGetString()
    {
        if (m_strList == null)
            return "";
        string value = "";
        if (m_nIndex > -1 && m_nIndex < m_nLine)
        {
            value = m_strList[m_nIndex];                   //得到相应行列数内容
        }
        
        m_nIndex++;
        if (m_nIndex > m_nLine - 1)  
        {
            m_nIndex = 0;
        }
        return value;
    }

    /// <summary>
    /// Resets the column index and splits the following line on commas into m_strList; readText
    /// calls it once, and the reader calls it for each later row.
    /// </summary>
    public void NextLine()
    {
        m_nIndex = 0;                                   //初始化
        m_nRow++;
        string line = m_strLineArray[m_nRow];
        char[] charArr = { ',' };
        string[] cells = line.Split(charArr);
        if (cells.Length <= 0)
            return;
        m_strList = cells;
    }
}
