/*
 * Saves a capture of the screen under persistentDataPath and hands its path to the host activity
 * once the file exists. A request method stores its inputs and raises mReadyToTakeScreenshot, and
 * the next LateUpdate deletes any old file, calls CaptureScreenshot and starts a coroutine that
 * polls every 0.5 s. While mPicture is set, OnGUI draws it over the scene so that it lands in the
 * capture. takeScreenshotWithPicture sets no file name, so it keeps the one from the last
 * takeScreenshotWithName call.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class ScreenshotWithPicture : MonoBehaviour {

	public bool isTakingScreenshot;
	
	private bool mReadyToTakeScreenshot = false;
	private Texture2D mPicture;
	private Rect mRectPicture;
	private string mScreenshotName;

	// Use this for initialization
	void Start () {
	
	}

	void LateUpdate () {
		if (mReadyToTakeScreenshot) {
			doScreenshot ();
		}
	}

	void OnGUI(){
		if (mPicture != null) {
			GUI.DrawTexture (mRectPicture, mPicture);
		}
	}

	private void doScreenshot(){
		isTakingScreenshot = true;
		mReadyToTakeScreenshot = false;
		// Deleting first keeps the File.Exists poll from finding the previous capture with the
		// same name and reporting early.
		removeOldScreenshot ();
		Application.CaptureScreenshot (mScreenshotName);
		StartCoroutine(WaitUntilScreenshotIsSaved());
	}

	private bool screenshotHasBeenSaved(){
		string path = getScreenshotSavingDirectoryPath () + mScreenshotName;
		return File.Exists (path);
	}

	private IEnumerator WaitUntilScreenshotIsSaved() {
		while (!screenshotHasBeenSaved()) {
			yield return new WaitForSeconds(0.5f);
		}
		yield return new WaitForSeconds(0.5f);
		mPicture = null;
		isTakingScreenshot = false;
		didFinishSavingScreenshot ();
	}

	private void removeOldScreenshot(){
		string path = getScreenshotSavingDirectoryPath () + mScreenshotName;
		if(File.Exists (path))
			File.Delete (path);
	}

	private string getScreenshotSavingDirectoryPath(){
		return Application.persistentDataPath + "/";
	}

	public void takeScreenshotWithPicture(Texture2D picture, int leftViewOffset, int topViewOffset){
		mPicture = picture;
		// The rectangle is sized to the picture at the given offsets: a 200x100 picture at (10,
		// 20) spans x 10 to 210 and y 20 to 120 in GUI coordinates.
		mRectPicture = new Rect (leftViewOffset, topViewOffset, mPicture.width, mPicture.height);
		mReadyToTakeScreenshot = true;
	}

	public void takeScreenshotWithName(string screenshotName){
		mScreenshotName = screenshotName;
		mRectPicture = new Rect (0, 0, Screen.width, Screen.height);
		mReadyToTakeScreenshot = true;
	}

	private void didFinishSavingScreenshot(){
		string path = getScreenshotSavingDirectoryPath () + mScreenshotName;
		AndroidJavaClass jc = new AndroidJavaClass(AndroidBundleID.getPackageName());
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("didFinishSavingScreenshot", path);
	}

	private void test_takeScreenshotWithPicture(){
		Texture2D picture = (Texture2D)Resources.Load("UserInterface/capture_button_normal_XHigh");
		takeScreenshotWithPicture (picture, 0, 0);
	}

	private void test_takeScreenshot(){
		takeScreenshotWithName ("scr.png");
	}
}
