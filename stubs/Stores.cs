// Stand-in for the store namespace that addGiftItem imports (Stores): nothing in it is called.
namespace Stores
{
}
