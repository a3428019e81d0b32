/// <summary>
/// The same popup for a won dance the player already owns; the scene gives it its own wording.
/// </summary>
public class SoloGetHadDancePopup : SoloGetDancePopup
{
}
