/*
 * Builds settlement data for receivable titles from a Sicoob CNAB 240 return file. Each T detail
 * segment is paired with the U segment that follows it in the lot. The title is then looked up
 * first by launch code and installment, both taken from SeuNumeroTitulo and NumeroParcela, and
 * then by NossoNumero. The values, dates, occurrence description and the already-settled flag from
 * both segments and the stored title are copied into a DadosTituloBaixaRetorno. Any failure during
 * this is rethrown as a single generic exception.
 */
using Mivorio.ArquivosBancarios.Bancos.Sicoob.Entidade;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Exportacoes.Retorno;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Repositorio;
using Mivorio.LeitorArquivo.Fabrica;
using System;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Retorno
{
    /// <summary>
    /// Ties the generic 240 return base to the Sicoob T and U segment types. The U-record list,
    /// financial repository and convenio used below are inherited, not declared here.
    /// </summary>
    public class RetornoSicoob240Servico : Retorno240ServicoBase<RegistroDetalheSicoobCnab240T, RegistroDetalheSicoobCnab240U>
    {
        public RetornoSicoob240Servico(IRepositorioBase repositorioBase, int codigoUsuario, int? codigoContaContabil, int codigoEmpresa, int codigoHistorico, int codigoConvenio, int codigoContaCorrente, string linhasArquivo)
          : base(repositorioBase, codigoUsuario, codigoContaContabil, codigoEmpresa, codigoHistorico, codigoConvenio, codigoContaCorrente, linhasArquivo)
        {
        }

        /// <summary>
        /// Fills NumeroParcela and falls back for NumeroDocumento from the T segment. A
        /// NumeroDocumento already set by the title lookup is kept, because each branch only
        /// assigns it through ??.
        /// </summary>
        private DadosTituloBaixaRetorno AjustarNumeroDocumentoParcela(DadosTituloBaixaRetorno tituloBaixa, RegistroDetalheSicoobCnab240T tituloRetorno)
        {
            // A blank installment field means a single-installment title, so the parcel is forced
            // to 1.
            if (string.IsNullOrWhiteSpace(tituloRetorno.NumeroParcela))
            {
                tituloBaixa.NumeroParcela = 1;
                tituloBaixa.NumeroDocumento = tituloBaixa.NumeroDocumento ?? tituloRetorno.SeuNumeroTitulo;
            }
            else
            if (!tituloRetorno.SeuNumeroTitulo.Contains("/"))
            {
                // Without a slash, SeuNumeroTitulo is used whole as the document number.
                tituloBaixa.NumeroParcela = Convert.ToInt32(tituloRetorno.NumeroParcela);
                tituloBaixa.NumeroDocumento = tituloBaixa.NumeroDocumento ?? tituloRetorno.SeuNumeroTitulo;
            }
            else
            {
                // With a slash, the last three characters are treated as the installment suffix
                // and cut off. For example, "4521/02" gives document "4521". This needs
                // SeuNumeroTitulo to have at least three characters, or Substring throws.
                tituloBaixa.NumeroParcela = int.Parse(tituloRetorno.NumeroParcela);
                tituloBaixa.NumeroDocumento = tituloBaixa.NumeroDocumento ?? tituloRetorno.SeuNumeroTitulo.Substring(0, tituloRetorno.SeuNumeroTitulo.Length - 3);
            }
            return tituloBaixa;
        }

        /// <summary>
        /// Maps T-segment movement codes to Portuguese descriptions. The dictionary is rebuilt on
        /// every call. Codes not listed, such as 1, 10 or 16, have no entry.
        /// </summary>
        private Dictionary<int, string> RetornarCodigoComplementoMovimentoT()
        {
            return new Dictionary<int, string>()
      {
        {
          2,
          "Entrada Confirmada"
        },
        {
          3,
          "Entrada Rejeitada"
        },
        {
          4,
          "Transferência de Carteira/Entrada"
        },
        {
          5,
          "Transferência de Carteira/Baixa"
        },
        {
          6,
          "Liquidação"
        },
        {
          7,
          "Confirmação do Recebimento da Instrução de Desconto"
        },
        {
          8,
          "Confirmação do Recebimento do Cancelamento do Desconto"
        },
        {
          9,
          "Baixa"
        },
        {
          11,
          "Títulos em Carteira (Em Ser)"
        },
        {
          12,
          "Confirmação Recebimento Instrução de Abatimento"
        },
        {
          13,
          "Confirmação Recebimento Instrução de Cancelamento Abatimento"
        },
        {
          14,
          "Confirmação Recebimento Instrução Alteração de Vencimento"
        },
        {
          15,
          "Franco de Pagamento"
        },
        {
          17,
          "Liquidação Após Baixa ou Liquidação Título Não Registrado"
        },
        {
          19,
          "Confirmação Recebimento Instrução de Protesto"
        },
        {
          20,
          "Confirmação Recebimento Instrução de Sustação/Cancelamento de Protesto"
        },
        {
          23,
          "Remessa a Cartório (Aponte em Cartório)"
        },
        {
          24,
          "Retirada de Cartório e Manutenção em Carteira"
        },
        {
          25,
          "Protestado e Baixado (Baixa por Ter Sido Protestado)"
        },
        {
          26,
          "Instrução Rejeitada"
        },
        {
          27,
          "Confirmação do Pedido de Alteração de Outros Dados"
        },
        {
          28,
          "Débito de Tarifas/Custas"
        },
        {
          29,
          "Ocorrências do Pagador"
        },
        {
          30,
          "Alteração de Dados Rejeitada"
        },
        {
          33,
          "Confirmação da Alteração dos Dados do Rateio de Crédito"
        },
        {
          34,
          "Confirmação do Cancelamento dos Dados do Rateio de Crédito"
        },
        {
          35,
          "Confirmação do Desagendamento do Débito Automático"
        },
        {
          36,
          "Confirmação de envio de e-mail/SMS"
        },
        {
          37,
          "Envio de e-mail/SMS rejeitado"
        },
        {
          38,
          "Confirmação de alteração do Prazo Limite de Recebimento"
        },
        {
          39,
          "Confirmação de Dispensa de Prazo Limite de Recebimento"
        },
        {
          40,
          "Confirmação da alteração do número do título dado pelo Beneficiário"
        },
        {
          41,
          "Confirmação da alteração do número controle do Participante"
        },
        {
          42,
          "Confirmação da alteração dos dados do Pagador"
        },
        {
          43,
          "Confirmação da alteração dos dados do Pagador/Avalista"
        },
        {
          44,
          "Título pago com cheque devolvido"
        },
        {
          45,
          "Título pago com cheque compensado"
        },
        {
          46,
          "Instrução para cancelar protesto confirmada"
        },
        {
          47,
          "Instrução para protesto para fins falimentares confirmada"
        },
        {
          48,
          "Confirmação de instrução de transferência de carteira/modalidade de cobrança"
        },
        {
          49,
          "Alteração de contrato de cobrança"
        },
        {
          50,
          "Título pago com cheque pendente de liquidação"
        },
        {
          51,
          "Título DDA reconhecido pelo Pagador"
        },
        {
          52,
          "Título DDA não reconhecido pelo Pagador"
        },
        {
          53,
          "Título DDA recusado pela CIP"
        },
        {
          54,
          "Confirmação da Instrução de Baixa de Título Negativado sem Protesto"
        },
        {
          55,
          "Confirmação de Pedido de Dispensa de Multa"
        },
        {
          56,
          "Confirmação do Pedido de Cobrança de Multa"
        },
        {
          57,
          "Confirmação do Pedido de Alteração de Cobrança de Juros"
        },
        {
          58,
          "Confirmação do Pedido de Alteração do Valor/Data de Desconto"
        },
        {
          59,
          "Confirmação do Pedido de Alteração do Beneficiário do Título"
        },
        {
          60,
          "Confirmação do Pedido de Dispensa de Juros de Mora"
        },
        {
          85,
          "Confirmação de Desistência de Protesto"
        },
        {
          86,
          "Confirmação de cancelamento do Protesto"
        }
      };
        }

        protected override DadosTituloBaixaRetorno GerarDadosTituloBaixa(RegistroDetalheSicoobCnab240T tituloRetorno)
        {
            try
            {
                // Pairs this T segment with the U segment whose sequence number is exactly one
                // higher. This relies on the file putting each U right after its T within the lot.
                RegistroDetalheSicoobCnab240U registroU = this._registrosU.Find(x =>
                {
                    if (x.NumeroSequencialRegistroLote - 1 == tituloRetorno.NumeroSequencialRegistroLote)
                    {
                        return true;
                    }
                    return false;
                });
                // Spaces are removed, then the last two characters are dropped to get the launch
                // code. For example, "12345 01" becomes "1234501" and then 12345. Values shorter
                // than two characters or with non-digits throw here and end up in the catch.
                string input = tituloRetorno.SeuNumeroTitulo.Replace(" ", "");
                int codigoLancamento = Convert.ToInt32(input.Substring(0, input.Length - 2));
                DadosTituloBaixaRetorno bdParceladoCodigoBarras = null;
                // The launch-plus-installment lookup is tried only when the T segment carries an
                // installment. The installment must fit in Int16.
                if (!string.IsNullOrWhiteSpace(tituloRetorno.NumeroParcela.Trim()))
                {
                    bdParceladoCodigoBarras = this.BuscarDadosTitulo(codigoLancamento, Convert.ToInt16(tituloRetorno.NumeroParcela.Trim()));

                }
                Dictionary<int, string> dictionary = this.RetornarCodigoComplementoMovimentoT();
                if (bdParceladoCodigoBarras == null)
                {
                    // The NossoNumero lookup is the fallback when the first lookup is skipped or
                    // finds nothing.
                    bdParceladoCodigoBarras = this.BuscarDadosTitulo(tituloRetorno.NossoNumero);
                }

                if (bdParceladoCodigoBarras == null)
                {
                    // An unmatched title still produces a result, flagged as not located, so the
                    // caller can report it.
                    bdParceladoCodigoBarras = new DadosTituloBaixaRetorno()
                    {
                        Localizado = false
                    };
                }
                else
                {
                    bdParceladoCodigoBarras.Localizado = true;
                }
                // This query uses CodigoLancamento and NumeroParcela as they come from the lookup,
                // before AjustarNumeroDocumentoParcela rewrites NumeroParcela below. Its only use
                // is the Baixado flag.
                TituloReceberBaixa titulo = this._repositorioFinanceiro.ObterEntidade<TituloReceberBaixa>(
                    $"CD_LANCAMENTO = {bdParceladoCodigoBarras.CodigoLancamento} AND NR_PARCELA = {bdParceladoCodigoBarras.NumeroParcela}");

                // The return code comes from the U segment, while the occurrence description
                // further down is keyed on the T segment's code.
                bdParceladoCodigoBarras.CodigoRetorno = registroU.CodigoMovimentacao;
                bdParceladoCodigoBarras.NossoNumero = tituloRetorno.NossoNumero.ToString();
                // Must run after the lookup, since it keeps any NumeroDocumento the lookup already
                // filled.
                bdParceladoCodigoBarras = this.AjustarNumeroDocumentoParcela(bdParceladoCodigoBarras, tituloRetorno);
                bdParceladoCodigoBarras.DataVencimento = tituloRetorno.DataVencimento;
                bdParceladoCodigoBarras.ValorDespesas = tituloRetorno.ValorTarifaCustas;
                // When the U movement code is 9 ("Baixa" in the table above), the nominal title
                // value is reported as paid instead of the U segment's paid amount.
                bdParceladoCodigoBarras.ValorPago = registroU.CodigoMovimentacao == 9 ? tituloRetorno.ValorNominalTitulo : registroU.ValorPago;
                bdParceladoCodigoBarras.ValorDesconto = registroU.ValorDesconto;
                bdParceladoCodigoBarras.ValorJuros = registroU.ValorJurosMultasEncargos;
                bdParceladoCodigoBarras.ValorTitulo = tituloRetorno.ValorNominalTitulo;
                // Codes missing from the table give an empty description rather than an error.
                bdParceladoCodigoBarras.DescricaoIdentificacaoOcorrencia = dictionary.TryGetValue(tituloRetorno.CodigoMovimento, out string str) ? str : string.Empty;
                bdParceladoCodigoBarras.DescricaoPrimeiroMotivoOcorrencia = string.Empty;
                // The title counts as settled only when a stored record exists and is already
                // marked as settled by a boleto return.
                bdParceladoCodigoBarras.Baixado = titulo != null && titulo.BaixadoRetornoBoleto;
                if (tituloRetorno.CodigoMovimento == 2)
                {
                    // For code 2 ("Entrada Confirmada"), the transfer date is used unless it is
                    // the default DateTime (01/01/0001, meaning no date was read). In that case
                    // the occurrence date is used.
                    bdParceladoCodigoBarras.DataCredito = !(registroU.DataRepasse == new DateTime()) ? registroU.DataRepasse : registroU.DataOcorrencia;
                }
                else
                {
                    // The occurrence-date setting takes the occurrence date. The credit-date
                    // setting and any other convenio setting take the transfer date.
                    bdParceladoCodigoBarras.DataCredito = this._convenio.TipoDataBaixaTituloRetorno == Entities.Financeiro.Enumeradores.TipoDataBaixaTituloRetorno.PelaDataDeOcorrencia ? registroU.DataOcorrencia : registroU.DataRepasse;
                }
                return bdParceladoCodigoBarras;
            }
            catch (Exception ex)
            {
                // Every failure, including parse errors and a missing U segment, is replaced by a
                // plain Exception whose message is "Erro: " plus the original message and a
                // period. The original exception is not attached as the inner exception.
                throw new Exception("Erro: " + ex.Message + ".");
            }
        }
    }
}
