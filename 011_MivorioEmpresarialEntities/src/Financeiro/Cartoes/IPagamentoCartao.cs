using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Entities.Financeiro.Enumeradores;
using System;

namespace Mivorio.Empresarial.Entities.Financeiro.Cartoes
{
    /// <summary>
    /// Card payment linked to a payment record through CodigoPagamento; the Stone fields hold data
    /// returned by that provider.
    /// </summary>
    public interface IPagamentoCartao
    {
        /// <summary>
        /// Obtém ou define o código da entidade. Campo chave.
        /// </summary>
        int Codigo { get; set; }

        /// <summary>
        /// Obtém ou define o código da entidade de pagamento.
        /// </summary>
        int CodigoPagamento { get; set; }

        /// <summary>
        /// Obtém ou define o tipo de pagamento do Cartâo.
        /// </summary>
        TipoPagamentoCartao? TipoPagamentoCartao { get; set; }

        /// <summary>
        /// Obtém ou define a data de cadastro do registro na base.
        /// </summary>
        DateTime DataCadastro { get; set; }

        /// <summary>
        /// Obtém ou define a data de atualização do registro na base.
        /// </summary>
        DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// Obtém ou define o código do usuario.
        /// </summary>
        int CodigoUsuario { get; set; }

        /// <summary>
        /// Obtém ou define o código do usuario que realizou a última alteração.
        /// </summary>
        int CodigoUsuarioAtualizo { get; set; }

        /// <summary>
        /// Obtém ou define o Nsu do Pagamento (Stone).
        /// </summary>
        string Nsu { get; set; }

        /// <summary>
        /// Obtém ou define o Nsu Host do Pagamento (Stone).
        /// </summary>
        string NsuHost { get; set; }

        /// <summary>
        /// Obtém ou define o Recibo da Operadora (Stone).
        /// </summary>
        string ReciboOperadora { get; set; }

        /// <summary>
        /// Obtém ou define a Bandeira
        /// </summary>
        string Bandeira { get; set; }

        /// <summary>
        /// Obtém ou define o Nome
        /// </summary>
        string Nome { get; set; }

        /// <summary>
        /// Obtém ou define o Número do Cartão
        /// </summary>
        string NumeroCartao { get; set; }

        /// <summary>
        /// Obtém ou define o Número de Parcelas
        /// </summary>
        int? NumeroParcelas { get; set; }

        /// <summary>
        /// Obtém ou define a Data de Cancelamento
        /// </summary>
        DateTime? DataCancelamento { get; set; }

        /// <summary>
        /// Obtém ou define o Tipo de Cartão (Débito ou Crédito)
        /// </summary>
        TipoCartao TipoCartao { get; set; }

        /// <summary>
        /// Obtém ou define o Código Interno da Stone que é o identificador do pagamento.
        /// Primeiramente é necessário consultar a transação atravéz de serviço de consulta dos dados que a Stone gravou na base interna deles, com meio e método, usuário e status aprovado
        /// Com o retorno em mãos, a Stone retorna o campo Id (campo: Id - Agenda Pagamentos) no detalhe de pagamentos, e este campo Id é o que é armazenado neste método.
        /// </summary>
        string CodigoIdPagamentoStone { get; set; }
    }
}
