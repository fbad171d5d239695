/*
 * Core module; it registers nothing and inherits the empty ConfigureServices.
 */
using CytaVex.Modularity;

namespace CytaVex;

public class CytaVexCoreModule : CytaVexModule
{
}
