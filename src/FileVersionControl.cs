/*
 * Keeps one local JSON file in step with a numbered server copy. The constructor loads the last
 * stored version from PlayerPrefs, keyed by the file name. CheckVersion makes sure the JSONData
 * folder exists and sets the version to -1 if the file is missing. It then either finishes at once
 * or starts FetchFile as a coroutine through BundleVersionChecker. FetchFile downloads from url,
 * overwrites the local file with the text and stores serverVersion in PlayerPrefs.
 * isVersionCheckCompleted is the flag callers poll to learn that either path has ended.
 */
using UnityEngine;
using System.Collections;
using System.IO;

class FileVersionControl
{
	public FileName fileName; 		// Name of local save file
	public string jsonTag; 			// key of json object where version value stored
	public int localVersion; 		// version of local file
	public int serverVersion;		// version of online file
	public string url; 				//  url of server file
	
	
	public bool isVersionCheckCompleted;
	
	
	public FileVersionControl(string jsonVariable, FileName name)
	{
		jsonTag = jsonVariable;
		fileName = name;
		// -1 is the default when no version has been saved, so a first run counts as older than
		// any server version of 0 or above.
		localVersion = PlayerPrefs.GetInt(fileName.ToString(), -1);
	}
	
	public void CheckVersion()
	{
		string filePath = (Application.persistentDataPath + "/JSONData/");
		CheckDirectory(filePath);
		
		filePath += fileName.ToString() + ".json";
		
		CheckFileExistence(filePath);
		
		// serverVersion and url are not set in this class and must be assigned before this call.
		// For example, local 2 and server 3 starts a fetch, while local 3 and server 3 only sets
		// the flag.
		if(localVersion < serverVersion)
		{
			Debug.Log("FILEVERSIONCONTROL : Fetching file, " + fileName);
			BundleVersionChecker.Instance.StartChildCoroutine(FetchFile());
		}
		else
		{
			Debug.Log("FILEVERSIONCONTROL : File upto date, " + fileName);
			isVersionCheckCompleted = true;
		}
	}
	
	IEnumerator FetchFile()
	{
		WWW file = new WWW(url);
		float elapsedTime = 0.0f;
		 while(!file.isDone)
		{
			elapsedTime += Time.deltaTime;
			if (elapsedTime > 10.0f)
			{
				Debug.Log("FILEVERSIONCONTROL : FectingFile Timeout!");
				isVersionCheckCompleted = true;
				ConfigFileInfo.Instance.IsFilesVersionCheckDone = true;
				file.Dispose();
				yield break;
			}
			yield return null;
		}
		
		yield return file;
		
		if(file.error != null)
		{
			Debug.Log("FILEVERSIONCONTROL : Failed to get " + fileName);
		}
		else
		{
			if (string.IsNullOrEmpty (file.text))
			{
				Debug.Log("FILEVERSIONCONTROL : File is Empty, " + fileName);
			}
			else
			{ 
				WriteIntoLocalFile(file.text);
			
				Debug.Log("FILEVERSIONCONTROL : Fecting File Done, " + fileName);
				
				// The version is saved only after a non-empty download has been written, so a
				// failed or empty download is tried again on the next check.
				PlayerPrefs.SetInt(fileName.ToString(), serverVersion);
			}
		}
		
		// Reached on success, error or empty text alike, and the timeout path sets the flag itself,
		// so callers waiting on this flag are always released.
		isVersionCheckCompleted = true;
	}
	
	void WriteIntoLocalFile(string textFromServerFile)
	{
		string textFile = Application.persistentDataPath + "/JSONData/";
		
		textFile += fileName.ToString() + ".json";
		
		using(FileStream fileStream = new FileStream(textFile,FileMode.Create))
		{
			using(StreamWriter writer = new StreamWriter(fileStream))
			{
				writer.Write(textFromServerFile);
				writer.Close();
				writer.Dispose();
			}
			fileStream.Close();
			fileStream.Dispose();
			
			Debug.Log("FILEVERSIONCONTROL : Writting File Done, " + fileName);
		}
		
	}
		
	void CheckDirectory(string filePath)
	{
		try
		{
			if(!Directory.Exists(filePath))
			{					
				Directory.CreateDirectory(filePath);
			}
		}
		catch
		{
			Debug.Log("FILEVERSIONCONTROL : Unable to create Directory, " + filePath);
		}
	}
	
	void CheckFileExistence(string path)
	{
		if(!File.Exists(path))
		{
			Debug.Log("FILEVERSIONCONTROL : " + path + " File not found, setting file version to -1");
			localVersion = -1;
		}
	}
}
