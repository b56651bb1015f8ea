/*
 * Common members of the card payment entities, so code can use rows from either mapped table
 * without knowing which class it holds.
 */
using System;

namespace Mivorio.Empresarial.Entities.Financeiro.Cartoes
{
    public interface IFormaPagamentoCartao
    {
        int Codigo { get; set; }
        int CodigoPagamento { get; set; }
        int NumeroTipoPagamentoCartao { get; set; }
        DateTime DataCadastro { get; set; }
        DateTime DataAtualizacao { get; set; }
        int CodigoUsuario { get; set; }
        int CodigoUsuarioAtualizo { get; set; }
        string DescricaoNsu { get; set; }
    }
}
