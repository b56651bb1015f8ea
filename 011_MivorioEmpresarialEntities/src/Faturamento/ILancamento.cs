using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Entities.Faturamento
{
    /// <summary>
    /// Full posting header with company, status, payment and items, mapped to the QU/QM columns
    /// noted.
    /// </summary>
    public interface ILancamento : ILancamentoCarteira
    {
        //QU/QM - CD_EMPRESA
        int CodigoEmpresa { get; set; }
        //QU/QM - CD_FILIAL
        int CodigoFilial { get; set; }
        //QU/QM - STA_ORC_PED_NFV
        EStatusLancamento Status { get; set; }
        //QU/QM - NR_DOCUMENTO
        string NumeroDocumento { get; set; }
        //QU/QM - DS_OBSERVACAO
        string Observacao { get; set; }
        //QU/QM - CD_FORMAPAGAMENTO
        int CodigoFormaPagamento { get; set; }
        //QU/QM - VR_DESCONTO
        decimal ValorDesconto { get; set; }
        //QU/QM - CD_ORC_PED_NFV
        /// <summary>
        /// Conforme regra os itens serão referenciados via CodigoLancamento, deve-se reatribuir a cada novo item
        /// </summary>
        List<IItemEstoqueLancamento> Itens { get; set; }
        //QU/QM - VR_ORC_PED_NFV
        decimal ValorMateriais { get; set; }
        //QU/QM - VR_SERVICOS
        decimal ValorServicos { get; set; }
        //QU/QM - CD_ORIGEM_LANCAMENTO
        OrigemPagamento OrigemLancamento { get; set; }
    }
}
