// Stand-in for the RSG (promises) and GlobalGame namespaces: files import them but use nothing from them.
namespace RSG { }

namespace GlobalGame { }
