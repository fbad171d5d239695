/*
 * Module with no services of its own; it keeps the base's empty ConfigureServices.
 */
using CytaVex.Modularity;

namespace CytaVex;

public class CytaVexApplicationModule : CytaVexModule
{
}
