/// <summary>
/// The camera shake of the square, triangle, diamond and curve levels; the same as
/// CompleteCameraController.
/// </summary>
public class CompleteCameraControllerTriangle : CompleteCameraController
{
}
