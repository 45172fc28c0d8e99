// Stand-in for MegaFiers' MegaMorphChan (one morph channel): keeps the target weight it is given in Target.
public class MegaMorphChan
{
    public float Target { get; private set; }

    public void SetTarget(float target, float spd)
    {
        Target = target;
    }
}
