/*
 * Stand-in for the Fyber plug-in's JSON namespace, which three level scripts import and do not use.
 */
namespace FyberLitJson
{
}
