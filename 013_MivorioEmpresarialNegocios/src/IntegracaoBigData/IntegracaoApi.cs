using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net.Http;
using Mivorio.Empresarial.IntegracaoBigData.Entidades;
using Mivorio.Empresarial.IntegracaoBigData.Entidades.DadosGenerico;
using Mivorio.Empresarial.IntegracaoBigData.Entidades.DeskManager;
using Newtonsoft.Json;

namespace Mivorio.Empresarial.IntegracaoBigData
{
    /// <summary>
    /// Cliente da API de dados da Mivorio (dados de pessoas por CNPJ e dados genéricos por chave).
    /// O endereço vem da configuração "UrlApiBigData".
    /// </summary>
    public class IntegracaoApi
    {
        private readonly string _urlBase = ConfigurationManager.AppSettings["UrlApiBigData"];

        public RequisicaoPessoaRetorno BuscarPessoa(string cnpj) => Buscar<RequisicaoPessoaRetorno>("pessoas/" + Uri.EscapeDataString(cnpj));

        public RequisicaoDadosGenerico BuscarDadoGenerico(string chave) => Buscar<RequisicaoDadosGenerico>("dadosgenericos/" + Uri.EscapeDataString(chave));

        private T Buscar<T>(string recurso) where T : new()
        {
            using (var cliente = new HttpClient())
            {
                var resposta = cliente.GetStringAsync(_urlBase.TrimEnd('/') + "/" + recurso).Result;
                return JsonConvert.DeserializeObject<T>(resposta) ?? new T();
            }
        }
    }
}

namespace Mivorio.Empresarial.IntegracaoBigData.Entidades
{
    /// <summary>
    /// Os dados de uma pessoa jurídica como a API os devolve.
    /// </summary>
    public class RequisicaoPessoaRetorno
    {
        public Dictionary<string, object> Dados { get; set; } = new Dictionary<string, object>();
    }
}

namespace Mivorio.Empresarial.IntegracaoBigData.Entidades.DadosGenerico
{
    public class DadoGenerico
    {
        public string Chave { get; set; }

        public string Valor { get; set; }
    }
}

namespace Mivorio.Empresarial.IntegracaoBigData.Entidades.DeskManager
{
    /// <summary>
    /// Os valores guardados sob uma chave (por exemplo as chaves de acesso ao DeskManager).
    /// </summary>
    public class RequisicaoDadosGenerico
    {
        public List<DadosGenerico.DadoGenerico> Dados { get; set; } = new List<DadosGenerico.DadoGenerico>();
    }
}
