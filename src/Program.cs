namespace Deploy
{
    internal enum Mode
    {
        deploy = 0,
        undeploy
    }
}
