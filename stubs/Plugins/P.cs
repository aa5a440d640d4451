namespace SimpleSQL { public class Placeholder {} } namespace Reign { class P{} } namespace DorteVik { class P{} }
