/*
 * One tutorial page: a window with title and description labels and a button, filled from
 * serialized texts. Awake writes the texts into the labels unless the Setup context menu already
 * did so in the editor; that menu also finds the labels and button among the window's children by
 * name. Show and Hide toggle the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialInfo : MonoBehaviour 
{
	[SerializeField, Header("HUD Items")]
	private GameObject _window;

	[SerializeField]
	private Button _button;

	[SerializeField]
	private Text _titleLabel;

	[SerializeField]
	private Text _descriptionLabel;

	[SerializeField, Header("Information")]
	private string _title;

	[SerializeField]
	private string _description;

	private bool _isSetup;
	private int _id;

	public void SetID(int id)
	{
		_id = id;
	}

	public void Show()
	{
		_window.SetActive(true);
	}

	public void Hide()
	{
		_window.SetActive(false);

	}

	void Awake()
	{
		if(!_isSetup)
			Setup();
	}

	void Setup()
	{
		if(_titleLabel != null)
			_titleLabel.text = _title;

		if(_descriptionLabel != null)
			_descriptionLabel.text = _description;
	}

	void Reset()
	{
		// Unity calls Reset when the component is added or reset in the inspector; clearing the
		// flag makes Awake apply the texts again.
		_isSetup = false;
	}

	[ContextMenu("Setup")]
	void SetupContextMenu()
	{
		SetupObjects();
		Setup();
		_isSetup = true;
	}

	void SetupObjects()
	{
		if(_window == null)
		{
			Debug.LogError("Window is null, so can't fetch the needed objects");
			return;
		}

		Transform[] allChildren = _window.GetComponentsInChildren<Transform>();
		foreach (Transform childTransform in allChildren)
		{

			// Names match by substring and later children overwrite earlier matches, so a child
			// named "SubTitle" found after "Title" wins; a match without the component sets the
			// field to null.
			if(childTransform.name.Contains("Title"))
				_titleLabel = childTransform.GetComponent<Text>();
			
			if(childTransform.name.Contains("Description"))
				_descriptionLabel = childTransform.GetComponent<Text>();

			if(childTransform.name.Contains("Button"))
				_button = childTransform.GetComponent<Button>();
		}
	}
}
