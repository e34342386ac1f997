// Stand-in for the ads package: there is no ad service, so Show only logs the placement and a
// show with options reports Failed.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static void Show(string placementId)
        {
            Debug.Log("Advertisement.Show: " + placementId);
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Show(placementId);
            if (showOptions != null && showOptions.resultCallback != null)
            {
                showOptions.resultCallback(ShowResult.Failed);
            }
        }
    }
}
