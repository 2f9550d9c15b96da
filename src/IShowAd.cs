/// <summary>
/// An interstitial that LoadingScreen shows between scenes and waits for.
/// </summary>
public interface IShowAd
{
	void Show();

	void Preload();

	event System.Action OnCloseCallBack;

	event System.Action OnFailCallBack;

	void ClearCloseCallBack();

	void ClearFailCallBack();

	void InvokeClose();
}
