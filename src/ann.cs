/// <summary>
/// The network NetworkManager builds: a number of layers of a number of neurons each.
/// </summary>
public class ann
{
    int layersLength;
    int neuronsPerLayer;

    public ann(int layersLength, int neuronsPerLayer)
    {
        this.layersLength = layersLength;
        this.neuronsPerLayer = neuronsPerLayer;
    }

    public int getlayersLength()
    {
        return layersLength;
    }
}
