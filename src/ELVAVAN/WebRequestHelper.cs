/*
 * Runs HTTP requests as coroutines: a GET that streams its body into a file, and a form POST whose
 * reply text is queued. POST results, errors included, are appended to responseTexts and read back
 * oldest first through PopResponse, with OnResponseTaken signalling each new entry. The file
 * download raises the same event only on success and queues no text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using System.Text.RegularExpressions;
using System.IO;
using UnityEngine.Events;

namespace ELVAVAN
{
public class WebRequestHelper : MonoBehaviour
{
    /// <summary>
    /// First-in first-out queue of POST replies or error messages, filled by IPostRequestSimple and
    /// drained by PopResponse.
    /// </summary>
    private List<string> responseTexts = new List<string>();

    private List<Texture2D> responseTexture = new List<Texture2D>();

    public UnityEvent OnResponseTaken = new UnityEvent();

    public string PopResponse(bool deleteNewLines=false)
    //Response is taken from the webrequest
    {
        // On an empty queue, indexing [0] throws ArgumentOutOfRangeException, so call this only
        // after OnResponseTaken has fired for a pending POST.
        string response = responseTexts[0];
        responseTexts.RemoveAt(0);

        if (deleteNewLines == true)
        {
            // Strips tabs, line feeds and carriage returns only; spaces are kept.
            return Regex.Replace(response, @"\t|\n|\r", "");
        }
        else
        {
            return response;
        }
       
    }

    public void GetRequestFileShort(string getUrl, string directory, string filename)
    {
        StartCoroutine(IGetRequestFileShort(getUrl, directory, filename));
    }

    public void PostRequestSimple(string postUrl, params string[] postParameters)
    {
        StartCoroutine(IPostRequestSimple(postUrl, postParameters));
    }

    IEnumerator IGetRequestFileShort(string getUrl, string directory, string filename)
    //Returns the result as a file of the given type
    {
        using (UnityWebRequest www = UnityWebRequest.Get(getUrl))
        {
            DownloadHandlerFile handler = new DownloadHandlerFile(Path.Combine(directory, filename));
            // With automatic removal off, the file left by a failed download is handled by the
            // IOHelper check in the error branch.
            handler.removeFileOnAbort = false;
            www.downloadHandler = handler;
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                Debug.Log("Image " + filename + " could not be downloaded!" + www.error);
                Debug.Log("URL:" + www.url);

                if (IOHelper.FileExists(directory, filename))
                { 
                    IOHelper.FileDelete(directory, filename);
                    Debug.Log("File:"+filename+" deleted successfully.");
                }

            }
            else
            {
                if (www.downloadHandler.isDone == true)
                {

                    Debug.Log("Downloaded successfully:" + Path.Combine(directory, filename));
                    OnResponseTaken.Invoke();
                }
            }
        }
    }

    IEnumerator IPostRequestSimple(string postUrl, params string[] postParameters)
    //Get Formfield fields is for creating Post Enviroments giveb package
    {
        WWWForm form = new WWWForm();

        int cnt = 0;

        foreach (string i in postParameters)
        {
            // Parameters are read as alternating key and value, with cnt stepping by 2 on each
            // loop pass. For ("a","1","b","2"), the passes with cnt 0 and 2 add a=1 and b=2, and
            // the passes with cnt 4 and 6 fail this check. An odd trailing key is dropped.
            if (cnt + 1 < postParameters.Length)
            {
                form.AddField(postParameters[cnt], postParameters[cnt + 1]);
            }
            cnt += 2;

        }

        using (UnityWebRequest www = UnityWebRequest.Post(postUrl, form))
        {
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                Debug.Log("Error:" + www.error);
                Debug.Log("URL:" + www.url);

                // The error text is queued like a reply so listeners are notified of failures too
                // and can pop the message.
                responseTexts.Add(www.error);
                OnResponseTaken.Invoke();

				}
            else
            {
                if (www.downloadHandler.isDone )
				{


                    responseTexts.Add(www.downloadHandler.text);
                OnResponseTaken.Invoke();


                }
                else
                {
                    Debug.Log("Noluyor lan?");
                }
              
            }
        }
    }
}
}
