/*
 * Reads the device position through Unity's Input.location and stores one latitude and longitude
 * pair. TryToGetLocation starts a coroutine that waits for the location service, copies a valid
 * fix and sets isDeviceLocationGot. It reports failure with event 2922 and, when asked to trigger,
 * success with 2921. Once a valid fix is held, later calls reuse it instead of reading again.
 */
using System.Collections;
using UnityEngine;

namespace DDZ
{
  public class LocationMgr : MonoSingleton<LocationMgr>
  {
    /// <summary>
    /// -1 means no fix. isLocationDataValid accepts a position only if at least one coordinate is
    /// above zero, so -1 for both fails.
    /// </summary>
    public float latitude = -1f;
    public float longitude = -1f;
    public bool isLocationEnabledByUser;
    public bool isDeviceLocationGot;

    public bool CheckIsLocationEnabledByUser()
    {
      this.isLocationEnabledByUser = Input.location.isEnabledByUser;
      return this.isLocationEnabledByUser;
    }

    public void TryToGetLocation(bool isTriggerEvent = false)
    {
      this.StartCoroutine(this.StartCheckLocation(isTriggerEvent));
    }

    public bool isLocationDataValid()
    {
      if (latitude > 0.0 || longitude > 0.0)
        return true;
      QDebug.Log("Location data is not valid!!!!", null);
      return false;
    }

    public bool isLocationGotAndDataValid()
    {
      return this.isDeviceLocationGot && this.isLocationDataValid();
    }

    private IEnumerator StartCheckLocation(bool isTriggerEvent)
    {
      // If the user has location turned off, the coroutine ends at once and sends no event.
      if (this.CheckIsLocationEnabledByUser())
      {
        // Asks for 10 m accuracy and a 10 m update distance.
        Input.location.Start(10f, 10f);
        int maxWait = 20;
        // Polls once a second, up to 20 times. If all 20 waits are used, maxWait is 0 and the run
        // counts as a timeout even if the service finished during the last wait.
        while (Input.location.status == LocationServiceStatus.Initializing && maxWait > 0)
        {
          QDebug.Log("while (Input.location.status == LocationServiceStatus.Initializing && maxWait > 0) in", null);
          yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1f);
          maxWait--;
        }
        if (maxWait < 1)
        {
          QDebug.Log("**********************Init GPS service time out!!! *******************************", null);
          EventCenter.Instance.SendEvent(2922);
        }
        else
        {
          if (Input.location.status == LocationServiceStatus.Failed)
            QDebug.Log("**********************Input.location.status is LocationServiceStatus.Failed!!! *******************************", null);
          if (Input.location.status == LocationServiceStatus.Initializing)
            QDebug.Log("**********************Input.location.status is LocationServiceStatus.Initializing!!! *******************************", null);
          if (Input.location.status == LocationServiceStatus.Stopped)
            QDebug.Log("**********************Input.location.status is LocationServiceStatus.Stopped!!! *******************************", null);
          if (Input.location.status == LocationServiceStatus.Running)
            QDebug.Log("**********************Input.location.status is LocationServiceStatus.Running!!! *******************************", null);
          if (Input.location.status == LocationServiceStatus.Failed)
          {
            QDebug.Log("**********************Unable to determine device location!!! *******************************", null);
            EventCenter.Instance.SendEvent(2922);
          }
          else if (!this.isLocationGotAndDataValid())
          {
            QDebug.Log("**********************Got location!!!! *******************************", null);
            QDebug.Log("Location New: N:" + Input.location.lastData.latitude.ToString() + " E:" + Input.location.lastData.longitude.ToString() + " Time:" + Input.location.lastData.timestamp.ToString(), null);
            this.latitude = Input.location.lastData.latitude;
            this.longitude = Input.location.lastData.longitude;
            if (!this.isLocationDataValid())
            {
              QDebug.Log("**********************Unable to determine device location by isLocationDataValid!!! *******************************", null);
              EventCenter.Instance.SendEvent(2922);
            }
            else
              this.isDeviceLocationGot = true;
            if (isTriggerEvent)
              QDebug.Log("*******************Send Location Trigger Event Pre *******************", null);
            if (isTriggerEvent && this.isLocationGotAndDataValid())
            {
              QDebug.Log("*******************Send Location Trigger Event! *******************", null);
              EventCenter.Instance.SendEvent(2921);
            }
          }
          else if (isTriggerEvent)
            EventCenter.Instance.SendEvent(2921);
        }
      }
    }
  }
}
