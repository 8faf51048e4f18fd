// Stand-in for the Google VR SDK's GvrViewer (not Google's code), a device:
// the host sets Triggered for the one frame in which the Cardboard trigger is pulled.
public class GvrViewer {
	public static readonly GvrViewer Instance = new GvrViewer ();

	public bool Triggered;
}
