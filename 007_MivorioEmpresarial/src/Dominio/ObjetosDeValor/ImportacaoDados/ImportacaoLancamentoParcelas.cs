/*
 * Import row for one parcela of a lancamento, keyed by codigoLancamento and numeroParcela, with a
 * due date, a decimal amount and user and update fields.
 */
using Mivorio.Empresarial.Enumerador;
using System;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.ImportacaoDados
{
    public class ImportacaoLancamentoParcelas
    {
        public long codigoLancamento { get; set; }
        public int numeroParcela { get; set; }
        public DateTime dataVencimento { get; set; }
        public decimal valorParcela { get; set; }
        public int codigoUsuario { get; set; }
        public int codigoUsuarioAT { get; set; }
        public DateTime dataAtualizacao { get; set; }
        public DateTime dataCadastro { get; set; }
        /// <summary>
        /// Carteira, agencia and conta are int? and banco is a string, so the bank data is optional
        /// for each parcela.
        /// </summary>
        public int? codigoCarteira { get; set; }
        public string banco { get; set; }
        public int? agencia { get; set; }
        public int? conta { get; set; }
    }
}
