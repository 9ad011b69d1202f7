/*
 * Lets the user pick an audio file by browsing folders, starting from the top folder reached by
 * walking up from Application.dataPath. DirLoad clears the grid and fills it with an up entry,
 * visible subfolders and accepted audio files, and each item's GameObject name holds its full
 * path; clicking a folder calls DirLoad again. Clicking a file stores its path in filePath, runs
 * onFileSelected and closes. Closing plays the scale tween in reverse and destroys the dialog when
 * the tween ends, and the grid layout is redone two frames after each load.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public class UIOpenFileDialog : MonoBehaviour {
	
	public UIGrid ui_grid;
	public GameObject fileItem_prefab;
	public GameObject scroll_bar;
	public UIButton mCancel;
	public UIButton mBackgroud;
	
	[HideInInspector]
	public string filePath;
	
	public GameObject loadProgress_prefab;
	
	[HideInInspector]
	public UILoadingProgress progress_dialog;
	
	private UIScrollView scrollView;
	/// <summary>
	/// DirLoad sets this to 1, Update moves it to 2 on the next frame, repositions the grid on the
	/// frame after that, and then resets it to 0.
	/// </summary>
	private int doReposition;
	
	/// <summary>
	/// Set by the first close, so a later tap while the closing tween plays does nothing.
	/// </summary>
	private bool closing;
	
	/// <summary>
	/// On select file
	/// </summary>
	public List<EventDelegate> onFileSelected = new List<EventDelegate>();
	
	// Use this for initialization
	void Start () {
		scrollView = ui_grid.transform.parent.GetComponent<UIScrollView>();
		scroll_bar.GetComponent<UIWidget>().depth = 10;
		
		// Anchors the background to the first UI root, and its onClick, wired below, closes the
		// dialog like the cancel button.
		mBackgroud.GetComponent<UITexture>().SetAnchor(UIRoot.list[0].transform);
		
		if(mCancel != null)
			EventDelegate.Add(mCancel.onClick, ()=> {OnCancel();} );
		EventDelegate.Add(mBackgroud.onClick, ()=> {OnCancel();} );
		
		// OnCancel takes this action off again with RemoveLastAction.
		BackButton.AddAction(()=>{OnCancel();});
		
		DirLoad(SearchRootPath());
    }
	
	void Update()
	{
		// Waiting a frame lets Destroy, which Unity applies at the end of the frame, remove the
		// old items before the grid is laid out.
		if(doReposition == 1)
		{
			doReposition++;
			
		}
		else if(doReposition == 2)
		{
		
			ui_grid.Reposition();
			scrollView.ResetPosition();
			scrollView.UpdateScrollbars();
			
			doReposition = 0;
		}
	}
	
	/// <summary>
	/// Close
	/// </summary>
	public void Close()
	{
		Debug.Log("Close");
		OnCancel();
	}
	
	private void OnCancel()
	{
		// This guard makes the close run once, so the destroy callback is added and the back
		// action is removed only one time.
		if(closing) return;
		closing = true;
		TweenScale tScale = GetComponent<TweenScale>();
		
		GameObject go = gameObject;
		
		EventDelegate.Add(tScale.onFinished, ()=>
		{
			Destroy(go);
		} );
		
		BackButton.RemoveLastAction();
		tScale.PlayReverse();
	}
	
	private void DirLoad(string scr_path)
	{
		ClearScrollView();
		
		//create root folder
		string upFolder = UpFolder(scr_path);
		
		int i =0;
		
		// The up entry is added only when the path has a parent and is not the browsing root; its
		// name stores the parent path for the click handler.
		if( upFolder != scr_path){
			
			if(scr_path != SearchRootPath())
			{
				Debug.Log (upFolder);
				
	            UIButton root_folder = NGUITools.AddChild(ui_grid.gameObject, fileItem_prefab).GetComponent<UIButton>();
				root_folder.gameObject.name = upFolder;
	            root_folder.transform.GetChild(0).GetComponent<UILabel>().text = "..up";
				root_folder.transform.GetChild(1).GetComponent<UISprite>().spriteName = "10 scr_ic_ UP";
				root_folder.GetComponent<UIDragScrollView>().scrollView = scrollView;
				EventDelegate.Add(root_folder.onClick, ()=>
		        {
		            DirLoad(root_folder.gameObject.name);
		        } );
			}
		}
		
		try
		{
			//Create folder 
	        string[] foldrList = Directory.GetDirectories(scr_path);
	        if(foldrList.Length>0)
	        {
	            for(i=0; i<foldrList.Length;i++){
	                // Names starting with a dot are skipped as hidden.
	                if(!FolderName(foldrList[i]).StartsWith("."))
	                {
	                    UIButton folder = NGUITools.AddChild(ui_grid.gameObject, fileItem_prefab).GetComponent<UIButton>();
	                    
						folder.gameObject.name = foldrList[i];
	                    folder.transform.GetChild(0).GetComponent<UILabel>().text = FolderName(foldrList[i]);
						folder.GetComponent<UIDragScrollView>().scrollView = scrollView;
						EventDelegate.Add(folder.onClick, ()=>
				         {
				             DirLoad(folder.gameObject.name);
				         } );
					}
	            }
	        }
	        
			
			//Create file	
	        string[] fileList = Directory.GetFiles(scr_path);
	        if(fileList.Length > 0)
	        {
	            for(i=0; i< fileList.Length; i++)
	            {
					FileInfo _fileInfo = new FileInfo(fileList[i]);
					
					bool isFileTooBig = false;
							
					// Files over 38,000,000 bytes are left out.
					if(_fileInfo.Length > (38* 1000000))
					{
						isFileTooBig = true;
					}
					// && binds tighter than ||, so wav files are listed on every platform and mp3
					// files on all but the macOS editor and player; the suffix match is
					// case-sensitive.
					if(GetPostfixByPath(fileList[i]) == "mp3" && Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.OSXPlayer || 
						GetPostfixByPath(fileList[i]) == "wav")
	                {
						if(!isFileTooBig)
						{
		                    UIButton file = NGUITools.AddChild(ui_grid.gameObject, fileItem_prefab).GetComponent<UIButton>();
							file.gameObject.name = fileList[i];
		                    file.transform.GetChild(0).GetComponent<UILabel>().text = FolderName(fileList[i], false);
		                    file.transform.GetChild(1).GetComponent<UISprite>().spriteName = "10 scr_ic_file";
							file.GetComponent<UIDragScrollView>().scrollView = scrollView;
							//register file onclick
					        EventDelegate.Add(file.onClick, ()=>
					         {
					             if(closing) return;
					             // filePath is set before onFileSelected runs, so listeners can
					             // read it.
					             filePath = file.gameObject.name;
					             EventDelegate.Execute(onFileSelected);
								 
					            OnCancel();
					         } );
						}
	                }
	            }
	        }
			
			doReposition =1;
		}
		catch( UnauthorizedAccessException er)
		{
			Debug.LogException(er);
			
			// When a folder can't be read, its parent is shown instead; the top folder has none.
			if(upFolder != scr_path)
				DirLoad(upFolder);
		}
	}
	
	
	/// <summary>
    /// Dir up
    /// </summary>
    /// <param name="str_input">Str_input.</param>
	private string UpFolder(string str_input)
	{
		
        string tempStr = string.Empty;
        string folderStr = string.Empty;
        // Starts at 1 and drops once per separator, so a value above 0 means no separator was
        // found and the input comes back unchanged.
        int isBlackSlace = 1;

        // Stopping before the last character ignores a trailing separator: "/a/b/c" gives "/a/b/",
        // which gives "/a/", then "/", and "/" returns itself.
        for (int i = 0; i < str_input.Length - 1; i++)
        {
            tempStr = tempStr + str_input[i];
            if (str_input[i] == '/' || str_input[i] == '\\')
            {
                isBlackSlace--;
                folderStr = folderStr + tempStr;
                tempStr = string.Empty;
            }
        }

        if (isBlackSlace > 0)
        {
            return str_input;
        }
        else
        {
            return folderStr;
        }
	}
	
	///Clear Scrollview
	private void ClearScrollView()
	{
		// Because Destroy is deferred, childCount stays the same during the loop and index i
		// reaches every child.
		for(int i =0; i< ui_grid.transform.childCount; i++)
			Destroy(ui_grid.transform.GetChild(i).gameObject);
	}
	
	/// <summary>
    /// Search root dir
    /// </summary>
    /// <returns>The root path.</returns>
    private string SearchRootPath()
    {
        // UpFolder is applied until it returns its input, for example "/x/y" becomes "/x/" and
        // then "/".
        string cachedPersistentPath =  Application.dataPath;

        // find document root directory;
       while(cachedPersistentPath != UpFolder(cachedPersistentPath))
        {
            try{
                cachedPersistentPath = UpFolder(cachedPersistentPath);
            }catch(UnauthorizedAccessException er)
            {
                Debug.LogException(er);
                break;
            }
        }
	 
         return cachedPersistentPath;
    }
	
	/// <summary>
    /// Get file name in path
    /// </summary>
    /// <param name="Path"></param>
    /// <returns>File name from Path /sdccard/folder/folder/file.mp3 return file.mp3</returns>
    private string FolderName(string Path, bool isFolder = true)
    {
        string _filename = string.Empty;

        // The buffer resets at each separator, so the result is the text after the last one, and a
        // trailing separator gives an empty string.
        for (int i = 0; i < Path.Length; i++)
        {
            _filename = _filename + Path[i];
            if (Path[i] == '/' || Path[i] == '\\')
            {
                _filename = string.Empty;
            }
        }


        return _filename;
    }
	
	private string GetPostfixByPath(string path)
	{
		string postfix = string.Empty;
		// Takes the last three characters without looking for a dot, so "a.mp3" gives "mp3" and
		// "a.flac" gives "lac".
		for(int i = path.Length-3; i< path.Length; i++)
		{
			postfix =  postfix + path[i];
		}
		
		return postfix;
	}
}
