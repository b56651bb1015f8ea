using System;
using Dapper;

namespace Mivorio.Empresarial.IntegracaoTributario
{
    /// <summary>
    /// Base das integrações de duplicatas: escreve no sistema empresarial os títulos (a pagar pelo
    /// sufixo "ENT", a receber pelo "SAI") vindos das duplicatas do tributário, com as parcelas.
    /// O título guarda a chave da duplicata em CD_REGISTRO_INTEGRACAO e a origem em
    /// NR_ORIGEM_INTEGRACAO, que a integração das baixas lê depois.
    /// </summary>
    public class IntegracaoDuplicatasModel : IntegracaoModel
    {
        protected string _sufixoTributario;

        public TipoIntegracao TipoIntegracao => _tipoIntegracao;

        protected string TabelaTitulos => _sufixoTributario == "ENT" ? "TBL_FINANCEIRO_TITULOS_APAGAR" : "TBL_FINANCEIRO_TITULOS_ARECEBER";

        public IntegracaoDuplicatasModel(int codigoEmpresa, int codigoFilial, int codigoUsuario, string codigoSessao, TipoIntegracao tipoIntegracao, int? codigoConexao = null)
            : base(codigoEmpresa, codigoFilial, codigoUsuario, codigoSessao, tipoIntegracao, codigoConexao)
        {
            _sufixoTributario = tipoIntegracao == TipoIntegracao.DuplicatasPagar || tipoIntegracao == TipoIntegracao.DuplicatasAgrupadasContasAPagar ? "ENT" : "SAI";
        }

        /// <summary>
        /// Cadastra o título e as parcelas e devolve o código do lançamento criado.
        /// </summary>
        protected int CadastrarDuplicata(TituloDuplicata titulo, OrigemDuplicata origem)
        {
            return CadastrarTitulo(_sufixoTributario == "ENT", titulo, titulo.DataEmissao, titulo.DataLancamento, titulo.NumeroChaveNFE, titulo.Parcelas, (int)origem);
        }

        /// <summary>
        /// Atualiza o valor do título já cadastrado e o das parcelas de mesmo número; o saldo da
        /// parcela muda pela diferença do valor, mantendo o que já foi baixado.
        /// </summary>
        protected void AtualizarDuplicata(int codigoLancamento, TituloDuplicata titulo)
        {
            var agora = DateTime.Now;
            _repositorioEmpresarial.ConexaoBanco.Execute(
                $"UPDATE {TabelaTitulos} SET VL_TITULO = @ValorTitulo, CD_USUARIOAT = @Usuario, DT_ATUALIZACAO = @Agora WHERE CD_LANCAMENTO = @CodigoLancamento",
                new { titulo.ValorTitulo, Usuario = _codigoUsuario, Agora = agora, CodigoLancamento = codigoLancamento });

            foreach (var parcela in titulo.Parcelas)
                _repositorioEmpresarial.ConexaoBanco.Execute(
                    $"UPDATE {TabelaTitulos}_PARCELAS SET VL_SALDO = VL_SALDO + @Valor - VL_PARCELA, VL_PARCELA = @Valor, DT_VENCIMENTO = @DataVencimento, " +
                    "CD_USUARIOAT = @Usuario, DT_ATUALIZACAO = @Agora WHERE CD_LANCAMENTO = @CodigoLancamento AND NR_PARCELA = @Numero",
                    new { parcela.Valor, parcela.DataVencimento, Usuario = _codigoUsuario, Agora = agora, CodigoLancamento = codigoLancamento, Numero = int.Parse(parcela.NumeroParcela) });
        }
    }
}
