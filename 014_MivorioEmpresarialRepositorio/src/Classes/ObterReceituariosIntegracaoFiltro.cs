/*
 * Query filter for prescription lookups: company, branch, logged user, integration type, an
 * optional date range and optional entry codes. Its single full constructor takes no
 * operation-type or origin lists, unlike the movement filter.
 */
using Mivorio.Empresarial.Enumerador;
using System;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Repositorio.Classes
{
    public class ObterReceituariosIntegracaoFiltro
    {
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public int CodigoUsuarioLogado { get; set; }
        public DateTime? DataInicio { get; set; }
        public DateTime? DataFim { get; set; }
        public CidascTipoExportacao TipoIntegracao { get; set; }
        public List<int> CodigosLancamento { get; set; } = new List<int>();

        public ObterReceituariosIntegracaoFiltro()
        {
        }

        public ObterReceituariosIntegracaoFiltro(
            int codigoEmpresa,
            int codigoFilial,
            int codigoUsuarioLogado,
            CidascTipoExportacao tipoIntegracao,
            List<int> codigosLancamento = null,
            DateTime? dataInicio = null,
            DateTime? dataFim = null)
        {
            CodigoEmpresa = codigoEmpresa;
            CodigoFilial = codigoFilial;
            CodigoUsuarioLogado = codigoUsuarioLogado;
            DataInicio = dataInicio;
            DataFim = dataFim;
            TipoIntegracao = tipoIntegracao;
            // A null argument becomes an empty list, and the initializer covers the parameterless
            // constructor. So CodigosLancamento is never null unless a caller assigns null to it.
            CodigosLancamento = codigosLancamento ?? new List<int>();
        }
    }
}
