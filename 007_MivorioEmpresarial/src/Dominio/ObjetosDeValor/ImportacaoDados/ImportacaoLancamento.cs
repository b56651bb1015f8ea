/*
 * Import row for a lancamento: client, carteira and forma de pagamento codes, document number,
 * launch, emission and competence dates, a decimal valorTitulo, credit and debit accounts, empresa
 * and filial, user codes, origin code and descriptive strings.
 */
using Mivorio.Empresarial.Enumerador;
using System;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.ImportacaoDados
{
    public class ImportacaoLancamento
    {
        public int codigoCliente { get; set; }
        public int codigoCarteira { get; set; }
        public int codigoFormaPagamento { get; set; }
        /// <summary>
        /// numeroParcelas is held as a string, and nothing here checks that it is numeric.
        /// </summary>
        public string numeroParcelas { get; set; }
        public string numeroDocumento { get; set; }
        public DateTime dataLancamento { get; set; }
        public DateTime dataEmissao { get; set; }
        public decimal valorTitulo { get; set; }
        /// <summary>
        /// The credit and debit accounts are plain ints, as is every code in this class, so an
        /// unset value reads 0 rather than null.
        /// </summary>
        public int contaContabilCredito { get; set; }
        public int contaContabilDebito { get; set; }
        public string observacao { get; set; }
        public int codigoEmpresa { get; set; }
        public int codigoFilial { get; set; }
        public int codigoUsuario { get; set; }
        public int codigoUsuarioAT { get; set; }
        public DateTime dataAtualizacao { get; set; }
        public DateTime dataCadastro { get; set; }
        public int codigoOrigemDados { get; set; }
        public string informacaoReferente { get; set; }
        public string codigoTabelaContabil { get; set; }
        public string descricaoEspecie { get; set; }
        public string numeroContrato { get; set; }
        public DateTime dataCompetencia { get; set; }
        public int tipoDocumentoFER { get; set; }
    }
}
