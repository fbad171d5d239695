/*
 * Platform module; it registers nothing beyond the empty base method.
 */
using CytaVex.Modularity;

namespace CytaVex;

public class PlatformApplicationModule : CytaVexModule
{
}
