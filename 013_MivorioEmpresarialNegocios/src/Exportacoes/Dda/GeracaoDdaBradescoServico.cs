using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using LinqKit;
using Ninject;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Exportacoes;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Entidades;
using Mivorio.Empresarial.Entities.Exportacoes.Dda.Bradesco.Lote;
using Mivorio.Empresarial.Entities.Exportacoes.Dda.Bradesco.Segmentos;
using Mivorio.Empresarial.Repositorio;
using Mivorio.Empresarial.Repositorio.Financeiro;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.GeradorArquivoTexto;
using nMivorio.Utils;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Dda
{
   public class GeracaoDdaBradescoServico
   {
      private readonly BancoContextoBase _contexto;
      private readonly List<DadosFinanceiroDdaRemessa> _dadosRemessa;
      

      private readonly FinanceiroRepositorio _repositorioFinanceiro;

      /// <summary>
      /// Obtém o contador de segmentos presentes da geração de arquivo.
      /// </summary>
      private int _contadorSegmentos;
      private readonly List<DadosFinanceiroDdaRemessa> _remessasEscritas = new List<DadosFinanceiroDdaRemessa>();
      private bool _pagamentoViaPix;
      private bool PagamentoViaPix(DadosFinanceiroDdaRemessa _dadosDda) => new List<string> {"45", "47"}.Any(x => x == _dadosDda.DescricaoFormaPagamentoDda);

      public GeracaoDdaBradescoServico(IRepositorioBase repositorio, List<int> parametros, int codigoEmpresa)
      {
         _contexto = IoC.Kernel.Get<BancoContexto>();
         _dadosRemessa = BuscarRemessas(parametros);
         _repositorioFinanceiro = new FinanceiroRepositorio(repositorio);
      }

      private List<DadosFinanceiroDdaRemessa> BuscarRemessas(List<int> parametros)
         => _contexto.DadosFianceiroDdaRemessas.Where(dda => parametros.Contains(dda.Codigo)).ToList();

      private Entities.Exportacoes.Dda.Bradesco.HeaderArquivo GerarHeaderArquivo(DadosFinanceiroDdaRemessa _dadosDda)
      {
         var header = new Entities.Exportacoes.Dda.Bradesco.HeaderArquivo();

         header.NumeroRegistro = 0;
         header.TipoInscricaoEmpresa = "2";
         header.NumeroInscricaoEmpresa = string.Join("", _dadosDda.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf());
         header.CodigoConvenioBanco = _dadosDda.NumeroConvenioDda ?? " ";
         header.CodigoAgenciaMantenedoraConta = (_dadosDda.NumeroAgenciaEmpresa ?? string.Empty).PadLeft(5, '0').ToString();
         header.NumeroDigitoVerificadorAgencia = _dadosDda.NumeroAgenciaDigitoVerificadorEmpresa ?? "0";
         header.NumeroContaCorrente = _dadosDda.NumeroContaCorrenteEmpresa ?? "0";
         header.NumeroDigitoVerificadorConta = _dadosDda.NumeroContaCorrenteDigitoVerificadorEmpresa ?? "0";
         header.NomeEmpresa = UtilitarioTexto.RemoverAcentos((_dadosDda.NomeEmpresa.ToUpper() ?? " "));
         header.NomeBanco = "BRADESCO";
         header.DataGeracao = DateTime.Now.ToString("ddMMyyyy");
         header.HoraGeracao = DateTime.Now.ToString("HHmmss");
         header.Sequencial = "1";
         header.FormaPagamento = _pagamentoViaPix ? "PIX" : " ";
         header.Densidade = "01600";
         return header;
      }

      private Entities.Exportacoes.Dda.Bradesco.TrailerArquivo GerarTrailerArquivo()
      {
         var trailerArquivo = new Entities.Exportacoes.Dda.Bradesco.TrailerArquivo();
         trailerArquivo.QuantidadeLotes = 1;
         trailerArquivo.QuantidadeRegistroArquivo = _contadorSegmentos + 4;
         trailerArquivo.QuantidadeContas = 0;

         return trailerArquivo;
      }

      private int ObterTipoServico(DadosFinanceiroDdaRemessa remessa)
         => _repositorioFinanceiro.ObterEntidade<Entities.Financeiro.Carteira>(remessa.CodigoCarteira).TipoServico;

      private HeaderLote GerarHeaderLote(DadosFinanceiroDdaRemessa remessa)
      {
         var headerLote = new HeaderLote();
         
         headerLote.LoteServico = 1;
         headerLote.TipoServico = ObterTipoServico(remessa);
         headerLote.FormaLancamento = !string.IsNullOrWhiteSpace(remessa.DescricaoFormaPagamentoDda) ? int.Parse(remessa.DescricaoFormaPagamentoDda) : 0;
         headerLote.TipoInscricaoEmpresa = ObterTipoIncricao(remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf());
         headerLote.NumeroInscricaoEmpresa = string.Join("", remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf());
         headerLote.CodigoConvenioBanco = remessa.NumeroConvenioDda ?? "0";
         headerLote.NumeroAgenciaMantenedoraConta = remessa.NumeroAgenciaEmpresa ?? "0";
         headerLote.DigitoVerificadorAgencia = remessa.NumeroAgenciaDigitoVerificadorEmpresa ?? "0";
         headerLote.NumeroContaCorrente = remessa.NumeroContaCorrenteEmpresa ?? "0";
         headerLote.DigitoVerificadorConta = remessa.NumeroContaCorrenteDigitoVerificadorEmpresa ?? "0";
         headerLote.NomeEmpresa = UtilitarioTexto.RemoverAcentos(remessa.NomeEmpresa.ToUpper() ?? new string(' ', 1));
         headerLote.Mensagem = " ";
         headerLote.Logradouro = UtilitarioTexto.RemoverAcentos(remessa.EnderecoEmpresa.ToUpper() ?? new string(' ', 1));
         headerLote.Numero = remessa.NumeroEmpresa ?? "0";
         headerLote.Complemento = UtilitarioTexto.RemoverAcentos(remessa.ComplementoEmpresa ?? new string(' ', 1));
         headerLote.Cidade = UtilitarioTexto.RemoverAcentos(remessa.CidadeEmpresa.ToUpper() ?? new string(' ', 1));
         headerLote.CEP = RemoverCaracteresAlfanumericos(remessa.CepEmpresa);
         headerLote.ComplementoCep = RemoverCaracteresAlfanumericos(remessa.CepEmpresa).Substring(5, 3);
         headerLote.Estado = remessa.UfEmpresa ?? new string(' ', 1);
         
         return headerLote;
      }

      private TrailerLote GerarTrailerLote(DadosFinanceiroDdaRemessa remessa)
      {
         var trailerLote = new TrailerLote();
         trailerLote.LoteServico = 1;
         trailerLote.QuantidadeRegitrosLote = _contadorSegmentos + 2;
         trailerLote.SomatoriaValores = ObterSomenteNumeros(ObterSomatoriaValorParcelas(_remessasEscritas).ToString()) ?? "0";
         trailerLote.SomatoriaQuantidadeMoedas = 0;
         trailerLote.NumeroAvisoDebito = 0;

         return trailerLote;
      }

      private string RemoverCaracteresAlfanumericos(string texto) => string.Join("", Regex.Split(texto, @"[^\d]"));
      
      private string ObterTipoIncricao(string texto)
      {
         if(texto.Length <= 11)
         {
            return "1";
         }
         else
         {
            return "2";
         }
      }

      private decimal ObterSomatoriaValorParcelas(List<DadosFinanceiroDdaRemessa> remessas)
      {
         decimal valor = 0;

         foreach (var remessa in remessas)
         {
            valor += remessa.ValorParcela;
         }

         return valor;
      }

      private string GerarSegmentos()
      {
         var textoSegmentos = new StringBuilder();
         foreach (var remessa in _dadosRemessa)
         {
            var segmentosAntes = _contadorSegmentos;
            if (new List<string>{"01", "03", "10", "41", "45", "47"}.Any(x => x == remessa.DescricaoFormaPagamentoDda))
            {
               textoSegmentos.Append(GerarSegmentoAB(remessa));
            }

            if (new List<string> {"30", "31"}.Any(x => x == remessa.DescricaoFormaPagamentoDda))
            {
               textoSegmentos.Append(GerarSegmentoJJ52(remessa));
            }

            if (
               new List<string> {"16", "17", "18"}.Any(x => x == remessa.DescricaoFormaPagamentoDda))
            {
               textoSegmentos.Append(GerarSegmentoN(remessa));
            }

            // Only a payable written here counts in the batch trailer's total.
            if (_contadorSegmentos != segmentosAntes)
               _remessasEscritas.Add(remessa);
         }

         return textoSegmentos.ToString();
      }

      private string GerarSegmentoAB(DadosFinanceiroDdaRemessa financeiroDdaRemessa)
      {
         var segmentosTexto = new StringBuilder();
         _contadorSegmentos++;

         var segmentoA = PopularSegmentoA(financeiroDdaRemessa);
         segmentosTexto.Append(segmentoA.Gerar());
         segmentosTexto.AppendLine();

         _contadorSegmentos++;
         if (_pagamentoViaPix)
         {
            var segmentoB = PopularSegmentoBPix(financeiroDdaRemessa);
            segmentosTexto.Append(segmentoB.Gerar());
         }
         else
         {
            var segmentoB = PopularSegmentoB(financeiroDdaRemessa);
            segmentosTexto.Append(segmentoB.Gerar());
         }
         
         segmentosTexto.AppendLine();
         return segmentosTexto.ToString();
      }

      private string GerarSegmentoJJ52(DadosFinanceiroDdaRemessa financeiroDdaRemessa)
      {
         var segmentosTexto = new StringBuilder();
         _contadorSegmentos++;

         var segmentoJ = PopularSegmentoJ(financeiroDdaRemessa);
         segmentosTexto.Append(segmentoJ.Gerar());
         segmentosTexto.AppendLine();

         _contadorSegmentos++;
         var segmentoJ52 = PopularSegmentoJ52(financeiroDdaRemessa);
         segmentosTexto.Append(segmentoJ52.Gerar());
         segmentosTexto.AppendLine();

         return segmentosTexto.ToString();
      }

      private string GerarSegmentoN(DadosFinanceiroDdaRemessa financeiroDdaRemessa)
      {
         var segmentosTexto = new StringBuilder();
         _contadorSegmentos++;

         var segmentoN = PopularSegmentoN(financeiroDdaRemessa);
         segmentosTexto.Append(segmentoN.Gerar());

         switch (financeiroDdaRemessa.DescricaoFormaPagamentoDda)
         {
            case "17":
               var segmentoN1 = PopularSegmentoN1(financeiroDdaRemessa);
               segmentosTexto.Append(segmentoN1.Gerar());
               break;
            case "16":
               var segmentoN2 = PopularSegmentoN2(financeiroDdaRemessa);
               segmentosTexto.Append(segmentoN2.Gerar());
               break;
            case "18":
               var segmentoN3 = PopularSegmentoN3(financeiroDdaRemessa);
               segmentosTexto.Append(segmentoN3.Gerar());
               break;
            default:
               break;
         }

         segmentosTexto.AppendLine();

         return segmentosTexto.ToString();
      }

      public SegmentoA PopularSegmentoA(DadosFinanceiroDdaRemessa remessa)
      {
         var segmentoA = new SegmentoA();

         segmentoA.NumeroRegistro = _contadorSegmentos;
         segmentoA.TipoMovimento = "0";
         segmentoA.CodigoInstrucaoMovimento = remessa.CodigoMovimento.ToString();
         segmentoA.CodigoCamaraCentralizadora = _pagamentoViaPix ? 9 : (remessa.DescricaoFormaPagamentoDda.Contains("01") ? 0 : 18);
         segmentoA.CodigoBancoFavorecido = _repositorioFinanceiro.ObterNumeroBancoDestino(remessa.CodigoLancamento) ?? "0";
         segmentoA.CodigoAgencia = remessa.NumeroAgenciaFornecedor ?? "0";
         segmentoA.CodigoDigitoAgencia = remessa.DigitoVerificadorAgencia ?? "0";
         segmentoA.NumeroContaCorrente = remessa.NumeroContaCorrenteFornecedor ?? "0";
         segmentoA.NumeroDigitoContaCorrente = remessa.DigitoVerificadorFornecedor ?? "0";
         segmentoA.NumeroDigitoContaAgenciaConta = new string(' ', 1);
         segmentoA.NomeFavorecido = remessa.NomeFornecedor.ToUpper() ?? new string(' ', 1);
         segmentoA.SeuNumero = remessa.Codigo.ToString();
         segmentoA.DataPagamento = remessa.DataPagamento != default ? RemoverLetras(remessa.DataPagamento.ToShortDateString()) : RemoverLetras(remessa.DataVencimento.ToShortDateString());
         segmentoA.QuantidadeMoeda = "0";
         segmentoA.ValorPagamento = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0";
         segmentoA.NossoNumero = new string(' ', 1);
         segmentoA.Informacoes2 = new string(' ', 1);
         segmentoA.ComplementoTpoServico = new string(' ', 1);
         segmentoA.CodigoFinalidadeTed = remessa.DescricaoFormaPagamentoDda.Contains("01") ? "" : "00005";
         segmentoA.CodigoFinalidadeComplementar = remessa.DescricaoFormaPagamentoDda.Contains("01") ? "" : "CC";
         segmentoA.Aviso = "0";

         return segmentoA;
      }

      private SegmentoB PopularSegmentoB(DadosFinanceiroDdaRemessa remessa)
      {
         var segmentoB = new SegmentoB();

         segmentoB.NumeroSequencialRegistroLote = _contadorSegmentos;
         segmentoB.TipoInscricao = int.Parse(ObterTipoIncricao(remessa.NumeroCpfCnpjFornecedor.RemoverFormatacaoCnpjCpf()));
         segmentoB.NumeroInscricao = remessa.NumeroCpfCnpjFornecedor.RemoverFormatacaoCnpjCpf();
         segmentoB.Logradouro = remessa.EnderecoEmpresa.ToUpper();
         segmentoB.Numero = int.TryParse(RemoverCaracteresAlfanumericos(remessa.NumeroEmpresa), out var numero) ? numero : 0;
         segmentoB.Complemento = remessa.ComplementoEmpresa ?? new string(' ', 1);
         segmentoB.Bairro = UtilitarioTexto.RemoverAcentos(remessa.BairroEmpresa?.ToUpper() ?? new string(' ', 1));
         segmentoB.Cidade = UtilitarioTexto.RemoverAcentos(remessa.CidadeEmpresa.ToUpper() ?? new string(' ', 1));
         segmentoB.Cep = RemoverCaracteresAlfanumericos(remessa.CepEmpresa).Substring(0, 5);
         segmentoB.ComplementoCep = RemoverCaracteresAlfanumericos(remessa.CepEmpresa)
         .Substring(RemoverCaracteresAlfanumericos(remessa.CepEmpresa)
         .Length - 3);
         segmentoB.Estado = remessa.UfEmpresa.ToUpper();
         segmentoB.Vencimento = RemoverLetras(remessa.DataVencimento.ToShortDateString());
         segmentoB.ValorDocumento = ObterSomenteNumeros(remessa.ValorParcela.ToString());
         segmentoB.CodigoDocumento = remessa.NumeroDocumento.ToString();

         return segmentoB;
      }

      private SegmentoBPix PopularSegmentoBPix(DadosFinanceiroDdaRemessa remessa)
      {
         var tituloPagar = _repositorioFinanceiro.ObterEntidade<EntidadeChavePix>($"CD_ENTIDADE = {_repositorioFinanceiro.ObterTituloAPagar(remessa.CodigoLancamento).CodigoEntidade}");
         
         var segmentoB = new SegmentoBPix();

         segmentoB.NumeroSequencialRegistroLote = _contadorSegmentos;
         segmentoB.TipoInscricao = int.Parse(ObterTipoIncricao(remessa.NumeroCpfCnpjFornecedor.RemoverFormatacaoCnpjCpf()));
         segmentoB.NumeroInscricao = remessa.NumeroCpfCnpjFornecedor.RemoverFormatacaoCnpjCpf();
         segmentoB.Logradouro = remessa.EnderecoEmpresa.ToUpper();
         segmentoB.Numero = int.TryParse(RemoverCaracteresAlfanumericos(remessa.NumeroEmpresa), out var numero) ? numero : 0;
         segmentoB.Complemento = remessa.ComplementoEmpresa ?? new string(' ', 1);
         segmentoB.Bairro = UtilitarioTexto.RemoverAcentos(remessa.BairroEmpresa?.ToUpper() ?? new string(' ', 1));
         segmentoB.Cidade = UtilitarioTexto.RemoverAcentos(remessa.CidadeEmpresa.ToUpper() ?? new string(' ', 1));
         segmentoB.Cep = RemoverCaracteresAlfanumericos(remessa.CepEmpresa).Substring(0, 5);
         segmentoB.ComplementoCep = RemoverCaracteresAlfanumericos(remessa.CepEmpresa)
            .Substring(RemoverCaracteresAlfanumericos(remessa.CepEmpresa)
               .Length - 3);
         segmentoB.Estado = remessa.UfEmpresa.ToUpper();
         segmentoB.TipoPix = ((int) tituloPagar.CodigoTipoChave).ToString().PadLeft(2, '0');
         segmentoB.ChavePix = ObterChavePix(tituloPagar);

         return segmentoB;
      }

      private string ObterChavePix(EntidadeChavePix dadosPix)
      {
         switch (dadosPix.CodigoTipoChave)
         {
            case TipoChavePix.Telefone:
               var celular = dadosPix.DescricaoChave.RemoverPontosTracosParentesesBarra();
               return $"+{(celular.Length > 11 && celular.StartsWith("55") ? "" : "55" )}{celular}";
            case TipoChavePix.CpfCnpj:
               return dadosPix.DescricaoChave.RemoverPontosTracosParentesesBarra();
            default:
               return dadosPix.DescricaoChave;
         }
      }
      
      private SegmentoJ PopularSegmentoJ(DadosFinanceiroDdaRemessa remessa)
      {
         var segmentoJ = new SegmentoJ();

         segmentoJ.NumeroSequencialRegistroLote = _contadorSegmentos;
         segmentoJ.CodigoBarras = remessa.CodigoBarras?.Trim() ?? FormatarLinhaDigitavel(ObterSomenteNumeros(remessa.LinhaDigitavel?.Trim() ?? "0"));
         segmentoJ.CodigoInstrucaoMovimento = remessa.CodigoMovimento;
         segmentoJ.NomeBeneficiario = remessa.NomeFornecedor.ToUpper();
         segmentoJ.DataVencimento = ObterSomenteNumeros(remessa.DataVencimento.ToShortDateString());
         segmentoJ.ValorTitulo = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0";
         segmentoJ.DataPagamento = remessa.DataPagamento != default ? RemoverLetras(remessa.DataPagamento.ToShortDateString()) : RemoverLetras(remessa.DataVencimento.ToShortDateString());
         segmentoJ.ValorPagamento = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0";
         segmentoJ.NumeroDocumentoEmpresa = BuscarCodigoParcela(remessa.CodigoLancamento, remessa.NumeroParcela);

         return segmentoJ;
      }

      private SegmentoJ52 PopularSegmentoJ52(DadosFinanceiroDdaRemessa remessa)
      {
         var segmentoJ52 = new SegmentoJ52();

         segmentoJ52.NumeroSequencialRegistroLote = _contadorSegmentos;
         segmentoJ52.PagadorInscricaoTipo = int.Parse(ObterTipoIncricao(remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf()));
         segmentoJ52.PagadorInscricaoNumero = remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf();
         segmentoJ52.PagadorNome = remessa.NomeEmpresa.ToUpper();
         segmentoJ52.BeneficiarioInscricaoTipo = int.Parse(ObterTipoIncricao(remessa.NumeroCpfCnpjFornecedor.RemoverFormatacaoCnpjCpf()));
         segmentoJ52.BeneficiarioInscricaoNumero = remessa.NumeroCpfCnpjFornecedor.RemoverFormatacaoCnpjCpf();
         segmentoJ52.BeneficiarioNome = remessa.NomeFornecedor.ToUpper();
         segmentoJ52.CodigoMovimentoRemessa = "01";
         segmentoJ52.ChavePix = "";

         return segmentoJ52;
      }

      private SegmentoN PopularSegmentoN(DadosFinanceiroDdaRemessa remessa)
      {
         var segmentoN = new SegmentoN();

         segmentoN.SequencialRegistroLote = _contadorSegmentos;
         segmentoN.NomeEmpresa = remessa.NomeEmpresa ?? " ";
         segmentoN.DataPagamento = remessa.DataPagamento != default ? RemoverLetras(remessa.DataPagamento.ToShortDateString()) : RemoverLetras(remessa.DataVencimento.ToShortDateString());
         segmentoN.ValorPagmaneto =  ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0";
         segmentoN.CodigoMovimento = remessa.CodigoMovimento.ToString().PadLeft(2, '0');
         segmentoN.SeuNumero = remessa.Codigo.ToString();

         return segmentoN;
      }

      private SegmentoN1 PopularSegmentoN1(DadosFinanceiroDdaRemessa remessa)
      {
         var segmentoN1 = new SegmentoN1();

         segmentoN1.CodigoReceitaTributo = _repositorioFinanceiro.ObterCodigoReceitaTributo(remessa.CodigoLancamento, remessa.NumeroParcela).ToString();
         segmentoN1.TipoIdentificacaoEmpresa = remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf().Length > 11 ? 1 : 2;
         segmentoN1.IdentificacaoContribuinte = remessa.NumeroCpfCnpjEmpresa.ToString().RemoverFormatacaoCnpjCpf() ?? "0";
         segmentoN1.CodigoIdentificacaoTributo = "17";
         segmentoN1.MesAnoCompetencia = remessa.DataEmissao.ToString("MMyyyy");
         segmentoN1.ValorPrevistoPagamentoInss = remessa.ValorInss > decimal.Zero ? ObterSomenteNumeros(remessa.ValorInss.ToString()) : remessa.ValorOutrasEntidades == decimal.Zero ? ObterSomenteNumeros(remessa.ValorParcela.ToString()) : "0";
         segmentoN1.ValorOutrasEntidades = ObterSomenteNumeros(remessa.ValorOutrasEntidades.ToString());
         segmentoN1.AtualizacaoMonetaria = "0";
         segmentoN1.UsoExclusivoFebraban = new string(' ', 1);
         segmentoN1.CodigoOcorrenciasRetorno = "";
         
         return segmentoN1;
      }

      private SegmentoN2 PopularSegmentoN2(DadosFinanceiroDdaRemessa remessa)
      {
         var segmentoN2 = new SegmentoN2();

         segmentoN2.CodigoReceitaTributo = _repositorioFinanceiro.ObterTituloPagarParcela(remessa.CodigoLancamento).DescricaoCodigoReceita ?? "0";
         segmentoN2.TipoIdentificacaoEmpresa = remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf().Length > 11 ? 1 : 2;
         segmentoN2.IdentificacaoContribuinte = remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf();
         segmentoN2.CodigoIdentificacaoTributo = "16";
         segmentoN2.PeriodoApuracao = remessa.DataEmissao.ToString("ddMMyyyy");
         segmentoN2.NumeroReferencia = _repositorioFinanceiro.ObterTituloPagarParcela(remessa.CodigoLancamento).CodigoReferencia ?? "0";
         segmentoN2.ValorPrincipal = ObterSomenteNumeros(remessa.ValorParcela.ToString());
         segmentoN2.ValorMulta = ObterSomenteNumeros(remessa.ValorMultaCalculado.ToString());
         segmentoN2.ValorJuros = ObterSomenteNumeros(remessa.ValorJurosCalculado.ToString());
         segmentoN2.DataVencimento = ObterSomenteNumeros(remessa.DataVencimento.ToString("ddMMyyyy"));
         segmentoN2.UsoExclusivoFebraban = new string(' ', 1);
         segmentoN2.CodigoOcorrenciasRetorno = "";
         
         return segmentoN2;
      }

      private SegmentoN3 PopularSegmentoN3(DadosFinanceiroDdaRemessa remessa)
      {
         var segmentoN3 = new SegmentoN3();

         segmentoN3.CodigoReceitaTributo = _repositorioFinanceiro.ObterCodigoReceitaTributo(remessa.CodigoLancamento, remessa.NumeroParcela).ToString();
         segmentoN3.TipoIdentificacaoEmpresa = remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf().Length > 11 ? 1 : 2;
         segmentoN3.NumeroCpfCnpjEmpresa = remessa.NumeroCpfCnpjEmpresa.ToString().RemoverFormatacaoCnpjCpf() ?? "0";
         segmentoN3.CodigoIdentificacaoDarfSimples = "18";
         segmentoN3.PeriodoApuracao = remessa.DataEmissao.ToString("ddMMyyyy");
         segmentoN3.ValorReceitaBruta = "0";
         segmentoN3.PercentualReceitaBrutaAcumulada = "0";
         segmentoN3.ValorParcela = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0";
         segmentoN3.ValorMulta = ObterSomenteNumeros(remessa.ValorMultaCalculado.ToString());
         segmentoN3.ValorJuros = ObterSomenteNumeros(remessa.ValorJurosCalculado.ToString());
         segmentoN3.UsoExclusivoFebraban = new string(' ', 1);
         segmentoN3.CodigoOcorrenciasRetorno = "";
         
         return segmentoN3;
      }

      private string ObterSomenteNumeros(string linha) => linha != null ? Regex.Replace(linha, "[^0-9]", "") : null;

      private string BuscarCodigoParcela(int codigoLancamento, int numeroParcela)
      {
         var tituloPagarParcelas = from lancamento in _contexto.TituloPagar
            from parcela in _contexto.TitulosPagarParcelas.Where(x => x.CodigoLancamento == lancamento.Codigo)
            where lancamento.Codigo == codigoLancamento && parcela.Numero == numeroParcela
            select parcela.Codigo.ToString();

         return tituloPagarParcelas.FirstOrDefault();
      }
      
      protected string RemoverLetras(string texto) => string.Join("", Regex.Split(texto, @"[^\d]"));

      private void SubstituirVersaoLayout(ref StringBuilder texto)
      {
         var linhas = texto.ToString().Split(new [] {Environment.NewLine}, StringSplitOptions.None);
            
            
         if (linhas.Length > 3)
         {
            var headerLote = linhas[1];
            var inicial = linhas[2].Length > 14 ? linhas[2].Substring(13, 1) : string.Empty;

            if (headerLote.Length > 16 && !string.IsNullOrEmpty(inicial))
            {
               string versaoLayout;

               if (new List<string> {"A", "B", "C"}.Contains(inicial))
               {
                  versaoLayout = "45";
               }
               else if (new List<string> { "J"}.Contains(inicial))
               {
                  versaoLayout = "40";
               }
               else if (new List<string> {"O", "N", "W"}.Contains(inicial))
               {
                  versaoLayout = "12";
               }
               else
               {
                  versaoLayout = "45";
               }
               
               linhas[1] = headerLote.Substring(0, 14) + versaoLayout + headerLote.Substring(16);
               
               texto.Clear();
               texto.Append(string.Join(Environment.NewLine, linhas));
            }
         }
      }

      public string PreencherComZerosDireita(int tamanho, string texto) => texto.PadRight(tamanho, '0').ToString();

      private string FormatarLinhaDigitavel(string linhaDigitavel)
      {
         const int quantidadeMinimaDigitos = 44;
            
         if (linhaDigitavel.Length < quantidadeMinimaDigitos)
         {
            return linhaDigitavel;
         }
            
         var linha = new StringBuilder();
         linha.Append(linhaDigitavel.Substring(0, 4));

         linha.Append(linhaDigitavel.Length == 44
            ? linhaDigitavel.Substring(32, 12)
            : linhaDigitavel.Substring(32, 15));
            
         linha.Append(linhaDigitavel.Substring(4, 5));
         linha.Append(linhaDigitavel.Substring(10, 10));
         linha.Append(linhaDigitavel.Substring(21, 10));

         return linha.ToString().PadLeft(quantidadeMinimaDigitos, '0');
      }

      public StringBuilder GerarDda()
      {
         var arquivo = new StringBuilder();
         var dadosDda = _dadosRemessa.FirstOrDefault();
         _pagamentoViaPix = PagamentoViaPix(dadosDda);
         
         arquivo.AppendLine(GerarHeaderArquivo(dadosDda).Gerar());
         arquivo.AppendLine(GerarHeaderLote(dadosDda).Gerar());
         arquivo.Append(GerarSegmentos());
         arquivo.AppendLine(GerarTrailerLote(dadosDda).Gerar());
         arquivo.AppendLine(GerarTrailerArquivo().Gerar());
         SubstituirVersaoLayout(ref arquivo);
			
         return arquivo;
      }
   }
}
