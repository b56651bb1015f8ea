/*
 * Base for tax-credit integrations. It fixes the integration type to TributosCredito and supplies
 * three lookups keyed by tax origin: credit table name, debit table name and table suffix. The
 * three dictionaries share the same eleven keys, so an origin found in one is found in all.
 * TituloCreditoTributo carries one credit payment with amounts, date, instalment and note, tied to
 * a debit code and its tax origin.
 */
using Mivorio.Empresarial.Repositorio;
using System;
using System.Collections.Generic;

namespace Mivorio.Empresarial.IntegracaoTributario
{

    /// <summary>
    /// Abstract with a protected constructor, so only subclasses are instantiated. Each instance
    /// gets its own copies of the dictionaries.
    /// </summary>
    public abstract class IntegracaoTributosCreditosModel : IntegracaoModel
    {
        /// <summary>
        /// Several origins share one table: the three Sindical origins map to CREDITOSINDICAL and
        /// the three GPS origins to CREDITOGPS. The table name alone therefore does not identify
        /// the origin.
        /// </summary>
        protected Dictionary<OrigemTributos, string> _tabelasCreditoTributario = new Dictionary<OrigemTributos, string>()
        {
            { OrigemTributos.Federais, "CREDITOFEDERAL" },
            { OrigemTributos.Estadual, "CREDITOESTADUAL" },
            { OrigemTributos.Municipal, "CREDITOMUNICIPAL" },
            { OrigemTributos.SindicalEmpresa, "CREDITOSINDICAL" },
            { OrigemTributos.SindicalFuncionario, "CREDITOSINDICAL" },
            { OrigemTributos.SindicalTerceiro, "CREDITOSINDICAL" },
            { OrigemTributos.GPSEmpresa, "CREDITOGPS" },
            { OrigemTributos.GPSFuncionario, "CREDITOGPS" },
            { OrigemTributos.GPSTerceiro, "CREDITOGPS" },
            { OrigemTributos.FGTS, "CREDITOFGTS" },
            { OrigemTributos.FolhaPagamento, "CREDITOFOLHA" }
        };

        /// <summary>
        /// Mirrors the credit table map key for key, with the same Sindical and GPS sharing.
        /// </summary>
        protected Dictionary<OrigemTributos, string> _tabelasDebitoTributario = new Dictionary<OrigemTributos, string>()
        {
            { OrigemTributos.Federais, "DEBITOFEDERAL" },
            { OrigemTributos.Estadual, "DEBITOESTADUAL" },
            { OrigemTributos.Municipal, "DEBITOMUNICIPAL" },
            { OrigemTributos.SindicalEmpresa, "DEBITOSINDICAL" },
            { OrigemTributos.SindicalFuncionario, "DEBITOSINDICAL" },
            { OrigemTributos.SindicalTerceiro, "DEBITOSINDICAL" },
            { OrigemTributos.GPSEmpresa, "DEBITOGPS" },
            { OrigemTributos.GPSFuncionario, "DEBITOGPS" },
            { OrigemTributos.GPSTerceiro, "DEBITOGPS" },
            { OrigemTributos.FGTS, "DEBITOFGTS" },
            { OrigemTributos.FolhaPagamento, "DEBITOFOLHA" }
        };

        /// <summary>
        /// Example: GPSFuncionario yields "gps", the same suffix as GPSEmpresa and GPSTerceiro.
        /// </summary>
        protected Dictionary<OrigemTributos, string> _sufixosTabelasTributario = new Dictionary<OrigemTributos, string>()
        {
            { OrigemTributos.Federais, "fed" },
            { OrigemTributos.Estadual, "est" },
            { OrigemTributos.Municipal, "mun" },
            { OrigemTributos.SindicalEmpresa, "sind" },
            { OrigemTributos.SindicalFuncionario, "sind" },
            { OrigemTributos.SindicalTerceiro, "sind" },
            { OrigemTributos.GPSEmpresa, "gps" },
            { OrigemTributos.GPSFuncionario, "gps" },
            { OrigemTributos.GPSTerceiro, "gps" },
            { OrigemTributos.FGTS, "fgts" },
            { OrigemTributos.FolhaPagamento, "folha" }
        };

        protected IntegracaoTributosCreditosModel(int codigoEmpresa, int codigoFilial, int codigoUsuario, string codigoSessao, int? codigoConexao = null)
            : base(codigoEmpresa, codigoFilial, codigoUsuario, codigoSessao, TipoIntegracao.TributosCredito, codigoConexao) { }
    }

    //DataTransfer para representar credito de tributos.
    public class TituloCreditoTributo
    {
        public int CodigoDebito;
        public DateTime DataPagamento;
        /// <summary>
        /// Interest, fine and payment are kept as separate decimals; nothing in this class sums
        /// them or checks their sign.
        /// </summary>
        public decimal ValorJuros;
        public decimal ValorMulta;
        public decimal ValorPagamento;
        public int NumeroParcela;
        public string Observacao;        
        public OrigemTributos OrigemTributo;
    }
}
