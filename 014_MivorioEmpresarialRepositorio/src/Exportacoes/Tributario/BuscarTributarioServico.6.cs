namespace Mivorio.Empresarial.Repositorio.Exportacoes.Tributario
{
    public partial class BuscarTributarioServico
    {
    }
}
