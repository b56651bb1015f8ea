/*
 * Import row for splitting a cost: it ties a cost to a lancamento and parcela through
 * codigoLancamento and numeroParcela, which have the same names and types as in
 * ImportacaoLancamentoParcelas, plus empresa, filial and centro de custo, several dates, user
 * codes and an OrigemDesdobramentoCusto origin.
 */
using Mivorio.Empresarial.Enumerador;
using System;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.ImportacaoDados
{
    public class ImportacaoDesdobramentoCustos
    {
        public long codigoItem { get; set; }
        public string nomeFormulario { get; set; }
        public string numeroDocumento { get; set; }
        public long codigoLancamento { get; set; }
        public int numeroParcela { get; set; }
        public int codigoEmpresa { get; set; }
        public int codigoFilial { get; set; }
        /// <summary>
        /// Conta gerencial, veiculo, obra and colaborador are int? and may stay null, unlike
        /// codigoCentroCusto, which reads 0 when unset.
        /// </summary>
        public int? codigoContaGerencial { get; set; }
        public int codigoCentroCusto { get; set; }
        public int? codigoVeiculo { get; set; }
        public int? codigoObra { get; set; }
        public int? codigoColaborador { get; set; }
        public DateTime dataLancamento { get; set; }
        public DateTime dataCompetencia { get; set; }
        public DateTime dataPagamento { get; set; }
        public DateTime dataAtualizacao { get; set; }
        public DateTime dataCadastro { get; set; }
        /// <summary>
        /// valorCusto and percentualCusto are both nullable, so a row may carry a value, a
        /// percentage, both or neither; nothing here enforces one.
        /// </summary>
        public decimal? valorCusto { get; set; }
        public decimal? percentualCusto { get; set; }
        public string observacao { get; set; }
        public OrigemDesdobramentoCusto origem { get; set; }
        public int codigoUsuario { get; set; }
        public int codigoUsuarioAT { get; set; }
    }
}
