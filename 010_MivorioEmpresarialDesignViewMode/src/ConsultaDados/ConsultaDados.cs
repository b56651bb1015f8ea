// The search screen of ConsultaDadosLgpd imports this namespace; no type of it is named by its callers, so only the namespace is declared, for the import to resolve.
namespace Mivorio.Empresarial.Design.ViewModels.ConsultaDados
{
}
