/*
 * Splits a TextAsset into pages separated by three line breaks in a row, in Unix or Windows style,
 * and serves them by zero-based index. Pages are loaded in Awake and again each time textAsset is
 * given a non-null value; an index out of range returns an empty string.
 */
using UnityEngine;

public class BookText : MonoBehaviour {

	private TextAsset _textAsset;

	private string[] _pages;	

	public int pageCount
	{
		get
		{
			if(_pages != null)
			{
				return _pages.Length;
			}
			return 0;
		}
	}

	public TextAsset textAsset
	{
		get
		{
			return _textAsset;
		}

		set
		{
			_textAsset = value;

			// Assigning null skips the reload, so the previous pages and pageCount remain.
			if(_textAsset != null)
			{
				LoadPageDataFromAsset();
			}
		}
	}

	public string GetPage(int pageNum)
	{
		if(HasPage(pageNum))
		{
			return _pages[pageNum];
		}
		else
		{
			return string.Empty;
		}
	}

	public bool HasPage(int pageNum)
	{
		if(pageNum >= 0 && pageNum < pageCount)
		{
			return true;
		}
		return false;
	}

	private void Awake()
	{
		LoadPageDataFromAsset();
	}

	private void LoadPageDataFromAsset()
	{
		if(textAsset)
		{
			// Example: "a\n\n\nb" yields two pages; StringSplitOptions.None keeps empty pages,
			// such as one after a trailing separator.
			_pages = textAsset.text.Split(new string[] {"\n\n\n", "\r\n\r\n\r\n"}, System.StringSplitOptions.None);
		}
	}
}
