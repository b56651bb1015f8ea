using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Arquivos;
using Mivorio.Empresarial.Entities.Financeiro.Enumeradores;
using Mivorio.Empresarial.IntegracaoSyn.Entidades;
using Mivorio.IntegracaoSyn.Entidades;
using Newtonsoft.Json;

namespace Mivorio.Empresarial.IntegracaoSyn.Servicos
{
    /// <summary>
    /// One record to send: its key in the source table, the document number and series the
    /// screen's filter reads, the accounting origin when there is one, and the row itself.
    /// </summary>
    public class RegistroSyn
    {
        public long Codigo { get; set; }
        public string NumeroDocumento { get; set; }
        public string Serie { get; set; }
        public OrigemContabilizacao? Origem { get; set; }
        public object Dados { get; set; }
    }

    /// <summary>
    /// Base of the services that send one kind of ERP record to the Syn accounting service. Each
    /// record sent is posted to the API (address in the app setting "UrlApiSyn") and logged in
    /// TBL_LOG_INTEGRACAO_SYN, so it is not sent again unless the filter asks to reintegrate.
    /// </summary>
    public abstract class IntegracaoSynServicoBase
    {
        /// <summary>The folder the screen merges the text logs of.</summary>
        public const string PastaLogs = @"C:\nMivorioEmp\Syn";

        protected readonly BancoContexto _contexto;
        protected readonly int _codigoFilial;
        private readonly DadosErp _dadosErp;
        private readonly string _tabela;

        protected IntegracaoSynServicoBase(BancoContexto contexto, DadosErp dadosErp, int codigoFilial, string tabela)
        {
            _contexto = contexto;
            _dadosErp = dadosErp;
            _codigoFilial = codigoFilial;
            _tabela = tabela;
        }

        /// <summary>Path of the Syn API that receives this kind of record.</summary>
        protected abstract string Recurso { get; }

        protected abstract IEnumerable<RegistroSyn> BuscarRegistros(FiltrosIntegracao filtros);

        public LogIntegracao Integrar(FiltrosIntegracao filtros, string descricao)
        {
            var log = new LogIntegracao { Descricao = descricao, DataEmissao = filtros.DataEmissaoInicial, Mensagem = string.Empty };

            var integrados = filtros.ReintegrarLancamentos
                ? new HashSet<long>()
                : new HashSet<long>(_contexto.LogsIntegracoesSyn
                    .Where(x => x.CodigoFilial == filtros.CodigoFilial && x.DescricaoOrigemTabela == _tabela && x.DescricaoOrigemFiscal == descricao && x.CodigoLancamento != null)
                    .Select(x => x.CodigoLancamento.Value).ToList());

            foreach (var registro in BuscarRegistros(filtros).Where(x => DentroDoFiltro(x, filtros) && !integrados.Contains(x.Codigo)).ToList())
            {
                try
                {
                    var idSyn = Enviar(registro);
                    _contexto.Inserir(new LogIntegracaoSyn
                    {
                        CodigoEmpresa = filtros.CodigoEmpresa,
                        CodigoFilial = filtros.CodigoFilial,
                        CodigoLancamento = registro.Codigo,
                        NumeroDocumento = long.TryParse(registro.NumeroDocumento, out var numero) ? numero : null,
                        CodigoOrigem = registro.Origem,
                        DescricaoOrigemFiscal = descricao,
                        DescricaoOrigemTabela = _tabela,
                        NumeroSerie = int.TryParse(registro.Serie, out var serie) ? serie : null,
                        DataIntegracao = DateTime.Now,
                        IdIntegracaoSyn = idSyn
                    });
                    log.QuantidadeIntegrada++;
                }
                catch (HttpRequestException ex)
                {
                    log.QuantidadeErros++;
                    log.Mensagem = ex.Message;
                }
            }

            EscreverArquivoLog(log);
            return log;
        }

        /// <summary>
        /// Number range and series of the screen: a record without a numeric document number passes
        /// the range, and an empty series passes every series.
        /// </summary>
        private static bool DentroDoFiltro(RegistroSyn registro, FiltrosIntegracao filtros)
        {
            if (!string.IsNullOrEmpty(filtros.CodigoSerieNota) && registro.Serie != filtros.CodigoSerieNota)
                return false;
            if (!long.TryParse(registro.NumeroDocumento, out var numero))
                return true;
            return (filtros.NumeroDocumentoInicial.GetValueOrDefault() == 0 || numero >= filtros.NumeroDocumentoInicial)
                && (filtros.NumeroDocumentoFinal.GetValueOrDefault() == 0 || numero <= filtros.NumeroDocumentoFinal);
        }

        private int? Enviar(RegistroSyn registro)
        {
            var corpo = new { _dadosErp.CnpjCliente, _dadosErp.CnpjEscritorio, _dadosErp.Email, Registro = registro.Dados };
            using (var cliente = new HttpClient())
            using (var conteudo = new StringContent(JsonConvert.SerializeObject(corpo), Encoding.UTF8, "application/json"))
            {
                cliente.DefaultRequestHeaders.TryAddWithoutValidation("Authorization", "Bearer " + _dadosErp.Token);
                using (var resposta = cliente.PostAsync(ConfigurationManager.AppSettings["UrlApiSyn"].TrimEnd('/') + "/" + Recurso, conteudo).Result)
                {
                    var texto = resposta.Content.ReadAsStringAsync().Result;
                    if (!resposta.IsSuccessStatusCode)
                        throw new HttpRequestException($"Syn (HTTP {(int)resposta.StatusCode}) {_tabela} {registro.Codigo}: {texto}");
                    return string.IsNullOrWhiteSpace(texto) ? null : JsonConvert.DeserializeObject<RetornoSyn>(texto)?.Id;
                }
            }
        }

        private void EscreverArquivoLog(LogIntegracao log)
        {
            Directory.CreateDirectory(PastaLogs);
            File.AppendAllText(Path.Combine(PastaLogs, _tabela + ".txt"),
                $"{DateTime.Now:dd/MM/yyyy HH:mm:ss} {log.Descricao} {log.DataEmissao:dd/MM/yyyy}: {log.QuantidadeIntegrada} integrado(s), {log.QuantidadeErros} erro(s) {log.Mensagem}{Environment.NewLine}");
        }

        private class RetornoSyn
        {
            public int? Id { get; set; }
        }
    }
}
