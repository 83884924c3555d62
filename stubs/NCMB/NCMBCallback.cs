// Stand-in for the NCMB (NIFTY Cloud mBaaS) Unity SDK's NCMBCallback: the callback every async call ends with.
namespace NCMB
{
    /// <summary>Called when a request ends; error is null on success.</summary>
    public delegate void NCMBCallback(NCMBException error);
}
