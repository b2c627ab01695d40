/*
 * Shows a BookText on one or two page buttons through a static instance set in Awake. Open ignores
 * a null asset; otherwise it loads the asset, goes back to page 0 and shows the root object.
 * Toggle closes the book while it is drawn and otherwise opens a non-null asset. Pages turn by two
 * when a right page exists and by one otherwise. A turn happens only if the new left index is not
 * negative and HasPage accepts it, and then it refreshes the text and plays the AudioSource.
 * Closing the inventory window also closes the book.
 */
using UnityEngine;

[RequireComponent( typeof(AudioSource) )]
public class BookTextGUI : MonoBehaviour {

	public BookText bookText;
	public GUIObject rootGUIObject;
	public GUIButton leftPage;
	public GUIButton rightPage;
	public GUIWindow inventoryGUI;
	
	private int _leftPageIndex;

	public static BookTextGUI instance;

	private void Awake() {
		instance = this;
	}

	public static void Open( TextAsset textAsset ) {
		if ( textAsset == null ) {
			return;
		}

		instance.bookText.textAsset = textAsset;
		instance._leftPageIndex = 0;
		instance.SetPageText();
		instance.rootGUIObject.Show();
	}
	
	public static void Close() {
		instance.rootGUIObject.Hide();
	}
	
	public static void Toggle( TextAsset textAsset ) {
		if( instance.rootGUIObject.appearance.draw ) {
			Close();	
		}
		else if( textAsset != null ) {
			Open( textAsset );	
		}
	}
	
	public void TurnPageRight() {	
		int newIndex;

		if( rightPage ) {
			newIndex = _leftPageIndex + 2;	
		}
		else {
			newIndex = _leftPageIndex + 1;	
		}

		if( ValidatePageIndex( newIndex ) ) {
			_leftPageIndex = newIndex;
			SetPageText();
			audio.Play();
		}
	}
	
	public void TurnPageLeft() {
		int newIndex;
		
		if( rightPage ) {
			newIndex = _leftPageIndex - 2;	
		}
		else {
			newIndex = _leftPageIndex - 1;	
		}
		
		if( ValidatePageIndex( newIndex ) ) {
			_leftPageIndex = newIndex;
			SetPageText();
			audio.Play();
		}
	}

	private void Start() {
		leftPage.buttonPressedEvent += TurnPageLeft;
		rightPage.buttonPressedEvent += TurnPageRight;
		
		if( inventoryGUI ) {
			inventoryGUI.openStateChangedEvent += InventoryOpenStateChanged;	
		}
	}

	private void SetPageText() {
		if( leftPage ) {
			leftPage.text.text = bookText.GetPage( _leftPageIndex );	
		}
		
		if( rightPage ) {
			// The right page shows the page after the left one, so left index 2 shows pages 2 and
			// 3.
			rightPage.text.text = bookText.GetPage( _leftPageIndex + 1 );	
		}
	}

	private bool ValidatePageIndex( int i ) {
		if( i < 0 ) {
			return false;	
		}
		
		if( !bookText.HasPage( i ) ) {
			return false;	
		}

		return true;
	}

	private void InventoryOpenStateChanged( bool newState ) {
		if( !newState ) {
			Close();	
		}
	}
}
