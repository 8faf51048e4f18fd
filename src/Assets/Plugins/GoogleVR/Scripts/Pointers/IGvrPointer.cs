using UnityEngine;
using UnityEngine.EventSystems;

/// GoogleVR pointer base class. Defines the interface for all pointers.
public interface IGvrPointer {
  /// Controls whether the exit radius (true) or the enter radius (false) is used
  /// for raycasting.
  bool ShouldUseExitRadiusForRaycast { get; set; }

  /// This call is forwarded from GvrPointerInputModule.OnEnable().
  void OnInputModuleEnabled();

  /// GvrPointerInputModule.OnDisable().
  void OnInputModuleDisabled();

  /// This call is forwarded from GvrPointerInputModule.OnPointerEnter().
  /// - targetObject: The object that the ray hit and that this pointer is pointing at.
  /// - intersectionPosition: The point in world space where the ray hit the collider.
  /// - intersectionRay: The ray used to determine the point.
  /// - isInteractive: True if the object hit is configured to generate scroll or click events.
  void OnPointerEnter(GameObject targetObject, Vector3 intersectionPosition, Ray intersectionRay, bool isInteractive);

  /// This call is forwarded from GvrPointerInputModule.Process().
  ///   (This function is called on every Update() while a pointer has a valid hit.)
  /// - targetObject: The object that the ray hit and that this pointer is pointing at.
  /// - intersectionPosition: The point in world space where the ray hit the collider.
  /// - intersectionRay: The ray used to determine the point.
  /// - isInteractive: True if the object hit is configured to generate scroll or click events.
  void OnPointerHover(GameObject targetObject, Vector3 intersectionPosition, Ray intersectionRay, bool isInteractive);

  /// This call is forwarded from GvrPointerInputModule.OnPointerExit().
  void OnPointerExit(GameObject targetObject);

  /// This call is forwarded from GvrPointerInputModule.OnPointerClickDown().
  void OnPointerClickDown();

  /// This call is forwarded from GvrPointerInputModule.OnPointerClickUp().
  void OnPointerClickUp();

  /// Returns the maximum distance at which this pointer may intersect an object, or float.
  /// MaxValue if there is no maximum.
  float GetMaxPointerDistance();

  /// Identifies the Transform that the GvrPointerInputModule can use to get the
  /// pointer's position and orientation.
  Transform GetPointerTransform();

  /// Gets the radius, in world units, of this pointer.
  /// The enter and exit radii may be specified separately to provide hysteresis.
  void GetPointerRadius(out float enterRadius, out float exitRadius);
}
