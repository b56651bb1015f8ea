namespace Mivorio.Empresarial.Negocios.Cadastros
{
    using System.Linq;
    using Mivorio.Empresarial.BD.Tabelas.TecnoSpeedIntegracao;

    public partial class BuscaEntidadeServico
    {
        /// <summary>
        /// The customer as the service-invoice provider takes it: the entity with its city, state
        /// and country (the state's). First() throws when any of them is missing.
        /// </summary>
        public DadosTomadorTecnoSpeed BuscarDadosTomadorTecnoSpeed(int codigoCliente)
        {
            var entidade = _contexto.Entidades.First(x => x.Codigo == codigoCliente);
            var cidade = _contexto.Cidades.First(x => x.Codigo == entidade.CodigoCidade);
            var estado = _contexto.Estados.First(x => x.Codigo == cidade.CodigoEstado);
            var pais = _contexto.Paises.First(x => x.Codigo == estado.CodigoPais);

            return PopularDadosTomadorTecnoSpeed(entidade, cidade, estado, pais);
        }
    }
}
