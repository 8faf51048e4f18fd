using UnityEngine;

/// Provides pages for GvrPagenatedView.
public interface IPageProvider {
  /// Returns the spacing between items [in dp]
  float GetSpacing();

  /// Returns the overall number of pages to be displayed.
  int GetNumberOfPages();

  /// Returns the requested page or null in case there is no page for this
  /// index. After this is called GvrPagenatedView assumes ownership
  /// of this object, i.e. it handles deletion of the page.
  RectTransform ProvidePage(int index);

  /// When GvrPagenatedView no longer needs a page it is handed back using
  /// this method. Implementations should use this to perform cleanuip.
  void RemovePage(int index, RectTransform page);
}
