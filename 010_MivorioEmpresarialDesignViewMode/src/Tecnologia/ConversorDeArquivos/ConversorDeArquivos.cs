// The slip screen (TelaImpressaoBoletosQrCodeViewModel) imports this namespace but calls nothing
// from it; it is declared so that import resolves.
namespace Mivorio.Empresarial.Design.Tecnologia.ConversorDeArquivos
{
}
