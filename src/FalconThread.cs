using System.Threading;
using F4SharedMem;

internal class FalconThread
{
}
