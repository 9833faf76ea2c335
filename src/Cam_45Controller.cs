// The angled battle camera: it turns from the camera it takes over from, as the main one does.
public class Cam_45Controller : CameraController
{
}
