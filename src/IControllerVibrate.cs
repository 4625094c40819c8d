/// <summary>
/// A control whose device can rumble; devices without motors ignore the calls.
/// </summary>
public interface IControllerVibrate
{
    void Vibrate(float leftMotor, float rightMotor);

    void StopVibrate();
}
