/*
 * Base class for tax-debit integration models that fixes the integration type to tax debits and
 * supplies three lookups keyed by tax origin: a table name, a table suffix and an extra row
 * filter. Several origins share one table and suffix, so for those only the filter lookup tells
 * them apart.
 */
using System.Collections.Generic;
using Mivorio.Empresarial.Negocios;

namespace Mivorio.Empresarial.IntegracaoTributario
{
    public abstract class IntegracaoTributosDebitosModel : IntegracaoModel
    {
        #region Propriedades

        /// <summary>
        /// Sindical and GPS origins each map three origins to one table, e.g. GPSTerceiro and
        /// GPSEmpresa both give DEBITOGPS.
        /// </summary>
        protected Dictionary<OrigemTributos, string> _tabelasTributario = new Dictionary<OrigemTributos, string>()
        {
            {OrigemTributos.Federais,"DEBITOFEDERAL"},
            {OrigemTributos.Estadual,"DEBITOESTADUAL"},
            {OrigemTributos.Municipal,"DEBITOMUNICIPAL"},
            {OrigemTributos.SindicalEmpresa,"DEBITOSINDICAL"},
            {OrigemTributos.SindicalFuncionario,"DEBITOSINDICAL"},
            {OrigemTributos.SindicalTerceiro,"DEBITOSINDICAL"},
            {OrigemTributos.GPSEmpresa,"DEBITOGPS"},
            {OrigemTributos.GPSFuncionario,"DEBITOGPS"},
            {OrigemTributos.GPSTerceiro,"DEBITOGPS"},
            {OrigemTributos.FGTS,"DEBITOFGTS"},
            {OrigemTributos.FolhaPagamento,"DEBITOFOLHA"}
        };

        /// <summary>
        /// Has the same eleven keys as the table map, and origins that share a table share a suffix
        /// too.
        /// </summary>
        protected Dictionary<OrigemTributos, string> _sufixosTabelasTributario = new Dictionary<OrigemTributos, string>()
        {
            {OrigemTributos.Federais,"fed"},
            {OrigemTributos.Estadual,"est"},
            {OrigemTributos.Municipal,"mun"},
            {OrigemTributos.SindicalEmpresa,"sind"},
            {OrigemTributos.SindicalFuncionario,"sind"},
            {OrigemTributos.SindicalTerceiro,"sind"},
            {OrigemTributos.GPSEmpresa,"gps"},
            {OrigemTributos.GPSFuncionario,"gps"},
            {OrigemTributos.GPSTerceiro,"gps"},
            {OrigemTributos.FGTS,"fgts"},
            {OrigemTributos.FolhaPagamento,"folha"}
        };

        /// <summary>
        /// Only the six sindical and GPS origins have an entry, so indexing with any other origin
        /// throws KeyNotFoundException.
        /// </summary>
        protected Dictionary<OrigemTributos, string> _filtrosTributosDebitos = new Dictionary<OrigemTributos, string>()
        {
            {OrigemTributos.SindicalEmpresa,"tipodebito = 1"},
            {OrigemTributos.SindicalFuncionario,"tipodebito = 2"},
            {OrigemTributos.SindicalTerceiro,"tipodebito = 3"},
            {OrigemTributos.GPSEmpresa,"tipogps in(1,2,3,4,9,10)"},
            {OrigemTributos.GPSFuncionario,"tipogps in(5,6)"},
            {OrigemTributos.GPSTerceiro,"tipogps in(7,8)"}
        };

        #endregion

        /// <summary>
        /// codigoConexao defaults to null and is passed to the base unchanged, together with
        /// TipoIntegracao.TributosDebito.
        /// </summary>
        protected IntegracaoTributosDebitosModel(int codigoEmpresa, int codigoFilial, int codigoUsuario, string codigoSessao, int? codigoConexao = null)
            : base(codigoEmpresa, codigoFilial, codigoUsuario, codigoSessao, TipoIntegracao.TributosDebito, codigoConexao)
        { }
    }
}
