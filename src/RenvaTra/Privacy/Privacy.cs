using System;
using UnityEngine;
using UnityEngine.Events;

namespace RenvaTra.Privacy
{
  /// <summary>
  /// Helpers to work with the privacy section database.
  /// </summary>
  public static class Privacy
  {
    // The full database
    private static SectionDatabase database;

    // Initialize the static Privacy Class with a given database
    internal static void SetDatabase(SectionDatabase db)
    {
      database = db;
    }

    /// <summary>
    /// Returns whether a privacy section is approved.
    /// </summary>
    public static bool IsSectionApproved(SectionType sectionType){
      // Until SetDatabase runs, every section reports not approved.
      if(database == null)
      {
        return false;
      }
      return database.GetSection(sectionType).IsApproved;
    }
  }
  /// <summary>
  /// Class to handle privacy flag changes to Monobehaviours.
  /// </summary>
  public class PrivacyBehaviour : MonoBehaviour
  {
    /// <summary>
    /// Set in the Inspector; picks which section's updates this object reacts to.
    /// </summary>
    [SerializeField]
    private SectionType sectionType; // The associated privacy section

    // Subscribe to privacy changed event on behaviour enable.
    private void OnEnable()
    {
      // Each enabled instance adds its own listener, so every one is notified.
      PrivacyHandler.OnPrivacyUpdated.AddListener(OnPrivacyChanged);
    }

    // Unsubscribe from the event on disable.
    private void OnDisable()
    {
      // Paired with OnEnable so disabled or destroyed objects stop receiving updates.
      PrivacyHandler.OnPrivacyUpdated.RemoveListener(OnPrivacyChanged);
    }

    // On privacy changed event notification, call privacy state function if it is for the associated section.
    private void OnPrivacyChanged(SectionType type, PrivacyState state)
    {
      // The event is shared by all sections, so updates for other sections are ignored.
      if (type == sectionType)
      {
        // Any state other than APPROVE is passed on as not approved.
        RefreshAssetState(state == PrivacyState.APPROVE);
      }
    }

    // Summary:
    //    On privacy changed, logs the state refresh for this object.
    protected virtual void RefreshAssetState(bool isApproved)
    {
      if (isApproved)
      {
        Debug.Log(String.Format("RefreshAssetState: {0}", name));
      }
      else
      {
        Debug.Log(String.Format("RefreshAssetState: {0}", name));
      }
    }

    
  }
    /// <summary>
    /// A privacy event containing privacy type and flag.
    /// </summary>
    [Serializable]
    public class PrivacyEvent : UnityEvent<SectionType, PrivacyState>
    {
    }

    /// <summary>
    /// An interaction event containing the interaction state.
    /// </summary>
    [Serializable]
    public class InteractEvent : UnityEvent<InteractState>
    {
    }
}  
