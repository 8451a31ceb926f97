   /// <summary>
   /// Holds a network created as ann(10, 10) and a weights array. Each neurons object produces its
   /// output as the input sum minus its threshold.
   /// </summary>
   public class NetworkManager 
{
    ann network;
    float[] weights;

    void computeLayer()
    {
        for (int i = 0; i < network.getlayersLength(); i++)
        {
        }
    }

    void createNeuronsForEachlayer()
    {
        for (int i = 0; i < network.getlayersLength(); i++)
        {
            neurons[] n = new neurons[10];

        } 
    
    }
    void Creatnetwork()
    {
         network = new ann(10, 10);
    }

    int getNeronsFromlayer()
    {

        return 0;
    }
}

public class neurons
{
     float inputSum;
     float threshold;
    float outSignal;
    /// <summary>
    /// Stores and returns inputSum − threshold, for example 0.7 − 0.5 = 0.2, so the output is
    /// negative whenever the sum is below the threshold.
    /// </summary>
    public  float activation()
    {
        outSignal = inputSum - threshold;
        return outSignal;
    }
    public void CalculateSum()
    {


    }

}
