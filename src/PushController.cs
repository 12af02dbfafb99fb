/*
 * Receives Firebase Cloud Messaging pushes in a Unity scene, turns each into a PushMessage kept in
 * a static field, and passes it to the map screen's push flow handler once the map is initialized.
 * Start checks Firebase dependencies, repairing them asynchronously if needed, before subscribing
 * to the message and token events, and OnDestroy unsubscribes. Entries in a message's data map are
 * matched against known keys by ParseNotificationData, which fills fields on the shared message.
 */
using System.Collections.Generic;
using UnityEngine;

//requires firebase messaging package

public class PushController : MonoBehaviour
{
  public UnityEngine.UI.Text pushDetail;
  /// <summary>
  /// Replaced by a new PushMessage on every received message, so readers only ever see the latest
  /// push.
  /// </summary>
  public static PushMessage push;


  private Firebase.DependencyStatus dependencyStatus = Firebase.DependencyStatus.UnavailableOther;
  /// <summary>
  /// Keys are compared with exact, case-sensitive Equals, and data entries with any other key are
  /// ignored.
  /// </summary>
  private string TOPIC_ID_KEY = "topic_id";
  private string TYPE_KEY = "type";
  private string USER_ID_KEY = "user_id";
  private string PUSH_EXTENDED_KEY = "extended";


  // Use this for initialization
  void Start()
  {
    dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
    if (dependencyStatus != Firebase.DependencyStatus.Available)
    {
      // After the repair finishes, dependencies are checked again, and the handlers are subscribed
      // only if they are now Available.
      Firebase.FirebaseApp.FixDependenciesAsync().ContinueWith(task =>
      {
        dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
        if (dependencyStatus == Firebase.DependencyStatus.Available)
        {
          InitializeFirebase();
        }
        else
        {
          Debug.LogError("Could not resolve all Firebase dependencies: " + dependencyStatus);
          // Firebase Unity SDK is not safe to use here.
        }
      });
    }
    else
    {
      InitializeFirebase();
    }
  }


  void InitializeFirebase()
  {
    Firebase.Messaging.FirebaseMessaging.MessageReceived += OnMessageReceived;
    Firebase.Messaging.FirebaseMessaging.TokenReceived += OnTokenReceived;
  }

  public void OnMessageReceived(object sender, Firebase.Messaging.MessageReceivedEventArgs e)
  {
    Firebase.Messaging.FirebaseNotification push_notification = e.Message.Notification;

    push = new PushMessage();

    // A data-only message has no notification payload, so title and body stay at PushMessage
    // defaults and every field comes from the data map.
    if (push_notification == null)
    {
      Debug.Log("push notification null");
      Debug.Log("e.Message.RawData: " + e.Message.RawData);
      foreach (var iter in e.Message.Data)
      {
        ParseNotificationData(push, iter);
      }
      string message = " TITLE: " + push.title + " BODY: " + push.body + " TOPIC_ID: " + push.topic_id + " TYPE: " + push.type + " USER_ID: " + push.user_id;
      Debug.Log(message);

      if (MapScreen.Instance != null && MapScreen.Instance.IsMapInit())
      {
        // The second argument is true in this data-only branch and false in the notification
        // branch below.
        MapScreen.Instance.pushFlowHandler.OnPushReceived(push, true);
      }

    }
    else
    {
      push.title = push_notification.Title;
      push.body = push_notification.Body;

      if (e.Message.Data.Count > 0)
      {
        foreach (var iter in e.Message.Data)
        {
          ParseNotificationData(push, iter);
        }
      }
      string message = " TITLE: " + push.title + " BODY: " + push.body + " TOPIC_ID: " + push.topic_id + " TYPE: " + push.type + " USER_ID: " + push.user_id + " EXTENDED DATA: " + push.extendedData;
      Debug.Log(message);
      // The on-screen summary is written only for notification messages, while data-only ones are
      // just logged.
      pushDetail.text = message;


      // If the map is missing or not initialized, the push is only logged, though it stays in the
      // static field.
      if (MapScreen.Instance != null && MapScreen.Instance.IsMapInit())
      {
        MapScreen.Instance.pushFlowHandler.OnPushReceived(push, false);
      }
      else if (MapScreen.Instance == null)
      {
        Debug.Log("MapScreen.Instance null");
      }
      else if (MapScreen.Instance.IsMapInit() == false)
      {
        Debug.Log("!MapScreen.Instance.IsMapInit()");
      }
    }
  }

  public void OnTokenReceived(object sender, Firebase.Messaging.TokenReceivedEventArgs token)
  {
    pushDetail.text = token.Token;
  }

  private void Update()
  {
    // Unity reports the Android back button as Escape, so back quits the app.
    if (Input.GetKeyDown(KeyCode.Escape))
    {
      Application.Quit();
    }
  }

  /// <summary>
  /// The events are static, so without removing the handlers they would keep calling this destroyed
  /// component.
  /// </summary>
  public void OnDestroy()
  {
    Firebase.Messaging.FirebaseMessaging.MessageReceived -= OnMessageReceived;
    Firebase.Messaging.FirebaseMessaging.TokenReceived -= OnTokenReceived;
  }

  private void ParseNotificationData(PushMessage push, KeyValuePair<string, string> iter)
  {
    Debug.Log("iter: " + iter.Value + " key: " + iter.Key);
    if (iter.Key.Equals(TOPIC_ID_KEY))
    {
      push.topic_id = iter.Value;
    }
    else if (iter.Key.Equals(TYPE_KEY))
    {
      push.type = iter.Value;
    }
    else if (iter.Key.Equals(USER_ID_KEY))
    {
      push.user_id = iter.Value;
    }
    else if (iter.Key.Equals(PUSH_EXTENDED_KEY))
    {
      // The value is parsed as JSON into ExtendedData, and a null value leaves extendedData
      // unchanged.
      if (iter.Value != null)
      {
        push.extendedData = Newtonsoft.Json.JsonConvert.DeserializeObject<PushMessage.ExtendedData>(iter.Value);
      }
    }
  }
}
