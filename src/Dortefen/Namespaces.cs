// Namespaces that files import and use nothing from.
namespace Dortefen { }
namespace Dortefen.Util { }
namespace Dortefen.Debug { }
namespace Dortefen.Data { }
namespace Casual { }
namespace Casual.Story { }
