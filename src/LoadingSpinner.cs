using UnityEngine;

/// <summary>
/// Loading spinner.
/// 
/// <remarks>
/// The loading spinner is a canvas group. 
/// Combine it with a <see cref="LoadingOverlay"/> or a <see cref="LoadingHolder"/> for more complex visual kind of operations.
/// Don't forget to set its image and set all parents of loading spinner to the appropriate color.
/// </remarks>
/// </summary>
public class LoadingSpinner : NewUICanvasGroup {

}
