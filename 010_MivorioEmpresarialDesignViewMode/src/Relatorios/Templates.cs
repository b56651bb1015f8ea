// FechamentoCaixaViewModel imports this namespace of the views (the program, which this library cannot reference); no type of it is named by its caller, so only the namespace is declared here, for the import to resolve.
namespace Mivorio.Empresarial.Design.Views.Relatorios.Templates
{
}
