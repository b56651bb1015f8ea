/*
 * Loads one FinalidadeSaida by its code through an IRepositorioBase. That is the shared
 * RepositorioBaseEmpresarial.ObterInstancia with the parameterless constructor, or one supplied by
 * the caller. Only a condition such as CD_FINALIDADE_SAIDA = 3 is passed to BuscarPorQueryGerador.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento.Cadastros;

namespace Mivorio.Empresarial.Repositorio.Cadastros
{
    public class FinalidadeSaidaRepositorio
    {
        private readonly IRepositorioBase _respositorioBase;

        public FinalidadeSaidaRepositorio()
        {
            _respositorioBase = RepositorioBaseEmpresarial.ObterInstancia;
        }

        public FinalidadeSaidaRepositorio(IRepositorioBase repositorioBase)
        {
            _respositorioBase = repositorioBase;
        }

        public FinalidadeSaida ObterFinalidadeSaida(int codigoFinalidadeSaida)
        {
            return _respositorioBase.BuscarPorQueryGerador<FinalidadeSaida>($"CD_FINALIDADE_SAIDA = {codigoFinalidadeSaida}");
        }
    }
}
