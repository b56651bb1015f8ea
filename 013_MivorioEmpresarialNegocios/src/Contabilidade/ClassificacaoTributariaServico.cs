/*
 * Looks up tax data for services. A CME code leads through its record to an IBS/CBS tax
 * classification. The service nature code is chosen by comparing the state of the client's city
 * with the state of the branch's city.
 */
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Compras;
using Mivorio.Empresarial.Entities.Contabilidade;
using Mivorio.Empresarial.Negocios.Cadastros;
using Mivorio.Empresarial.Repositorio.Contabilidade;

namespace Mivorio.Empresarial.Negocios.Contabilidade
{
    public class ClassificacaoTributariaServico
    {
        private readonly BancoContextoBase _contexto;
        private Cadastros.BuscaEntidadeServico _buscaEntidadeServico;

        public ClassificacaoTributariaServico(BancoContexto contexto)
        {
            _contexto = contexto;
            _buscaEntidadeServico = new Cadastros.BuscaEntidadeServico(contexto);
        }

        /// <summary>
        /// Returns null, without throwing, when the code is blank or not an integer, when no CME
        /// record exists, or when the CME record has no classification linked. Otherwise it runs
        /// two queries, CME first and then the classification.
        /// </summary>
        public ClassificacaoTributaria ObterClassificacaoTributaria(string codigoCme)
        {
            if (string.IsNullOrWhiteSpace(codigoCme))
                return null;

            if (!int.TryParse(codigoCme, out int codigoCmeInt))
                return null;

            var cme = _contexto.BuscarTodosRegistros<Cme>(x => x.CodigoCme == codigoCmeInt).FirstOrDefault();
            if (cme == null || !cme.CodigoClassificacaoTributariaIbsCbs.HasValue)
                return null;

            return _contexto.BuscarTodosRegistros<ClassificacaoTributaria>(x => x.Codigo == cme.CodigoClassificacaoTributariaIbsCbs).FirstOrDefault();
        }

        /// <summary>
        /// The client and branch codes go through Convert.ToInt32 and the service code through
        /// int.Parse. Non-numeric text therefore throws here instead of returning null. A missing
        /// material returns null.
        /// </summary>
        public int? BuscarNaturezaServico(string codigoCliente, string codigoFilial, string codigoServico)
        {
            Cidade entidadeCidade = _buscaEntidadeServico.BuscarEntidadeCidade(System.Convert.ToInt32(codigoCliente));
            Cidade filialCidade = _buscaEntidadeServico.BuscarEntidadeCidade(System.Convert.ToInt32(codigoFilial));
            var material = _contexto.BuscarTodosRegistros<Material>(x => x.Codigo == int.Parse(codigoServico)).FirstOrDefault();

            if (material == null)
                return null;

            // When the client or branch city is unknown, the service is treated as out of state.
            // Same-state client and branch use the in-state code.
            if (entidadeCidade == null || filialCidade == null)
                return material.CodigoCmeFUF;

            return entidadeCidade.CodigoEstado == filialCidade.CodigoEstado ? material.CodigoCmeDUF : material.CodigoCmeFUF;
        }
    }
}
