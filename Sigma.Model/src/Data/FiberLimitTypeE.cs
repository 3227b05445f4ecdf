namespace Sigma.Model.Data
{
    public enum FiberLimitTypeE
    {
        Undefined = 0, //0 #GRAYED OUT INABLED
        Ethernet, //1
        Channel, //2
        Custom //3 #GRAYED OUT INABLED
    }
}
