/*
 * Plain holder for the codes of an import run: carteira, company, filial, payment form, stock
 * natures (plain and withheld), service, user, the two descriptions, entry date and purchase
 * order. It has no behavior; numbers start at zero, text at null and the date at
 * DateTime.MinValue.
 */
using System;

namespace Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseNotaEntrada
{
    public class DadosImportacaoNfse
    {
        #region Propriedades

        public int CodigoCarteira { get; set; }
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public int CodigoFormaPagamento { get; set; }
        public int CodigoNaturezaEstoque { get; set; }
        public int CodigoNaturezaEstoqueRetido { get; set; }
        public int CodigoServico { get; set; }
        public int CodigoUsuario { get; set; }
        public string DescricaoNaturezaEstoque { get; set; }
        public string DescricaoServico { get; set; }

        public DateTime DataEntrada { get; set; }
        public int CodigoOrdemCompra { get; set; }
        #endregion Propriedades
    }
}
