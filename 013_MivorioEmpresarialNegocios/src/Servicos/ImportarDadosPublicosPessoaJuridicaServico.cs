/*
 * Turns a company registration page, captured as JSON, into an Entidade and saves it back when
 * that company is already registered. Importar validates the request, unwraps the double-encoded
 * JSON into a dictionary with normalized keys, and builds a key map for either the federal layout
 * or one of four state layouts. It then loads the registered entity matching the page's CNPJ, or
 * starts a new one, and overwrites its fields item by item. Errors are recorded with AdicionarErro
 * and checked with AnyErros; after a failure the entity is null and the later steps skip it. City
 * and CNAE are then resolved through repositories, and only an entity with a positive Codigo is
 * written.
 */
using AutoMapper;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Negocios.Dtos;
using Mivorio.Empresarial.Negocios.Dtos.Validators;
using Mivorio.Empresarial.Negocios.Faturamento.Enums;
using Mivorio.Empresarial.Negocios.Servicos.Interfaces;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.Empresarial.Utilitarios.Enums.NFe;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using nMivorio.Tools;
using nMivorio.Utils;

namespace Mivorio.Empresarial.Negocios.Servicos
{
    /// <summary>
    /// Stateless apart from the injected repositories, so each Importar call builds its own key map
    /// and entity.
    /// </summary>
    public class ImportarDadosPublicosPessoaJuridicaServico : AbstractServico, IImportarDadosPublicosPessoaJuridicaServico, IAutoInjecao
    {
        /// <summary>
        /// Repositories used only for lookups and for the final save; the key maps below are
        /// rebuilt on every call rather than cached.
        /// </summary>
        private readonly ICidadeRepositorio _cidadeRepositorio;
        private readonly INovoEntidadeRepositorio _novoEntidadeRepositorio;
        private readonly IAtividadeFederalRepositorio _atividadeFederalRepositorio;

        public ImportarDadosPublicosPessoaJuridicaServico(
            BancoContexto contexto,
            IMapper mapper,
            ICidadeRepositorio cidadeRepositorio,
            INovoEntidadeRepositorio novoEntidadeRepositorio,
            IAtividadeFederalRepositorio atividadeFederalRepositorio
        ) : base(contexto, mapper)
        {
            _cidadeRepositorio = cidadeRepositorio;
            _novoEntidadeRepositorio = novoEntidadeRepositorio;
            _atividadeFederalRepositorio = atividadeFederalRepositorio;
        }

        /// <summary>
        /// The step order matters: deserialization must come first because ExtrairDadosPagina stops
        /// on any recorded error, and city and CNAE are resolved before AtualizarEntidadeExistente
        /// so the saved record carries repository codes instead of page text. An invalid DTO
        /// returns an empty new Entidade.
        /// </summary>
        public ServicoResposta<Entidade> Importar(ImportarDadosPublicosPessoaJuridicaEnvioDto dto)
        {
            if (!IsDtoValido<ImportarDadosPublicosPessoaJuridicaEnvioDto, ImportarDadosPublicosPessoaJuridicaEnvioDtoValidator>(dto))
                return Response(new Entidade());

            var dadosImportados = DesserializarJson(dto.JsonDadosImportacao);
            var entidade = ExtrairDadosPagina(dto.Estado, dto.TipoImportacao, dadosImportados);
            ConsultarDadosComplementares(entidade);
            AtualizarEntidadeExistente(entidade);

            return Response(entidade);
        }

        #region Dados atualizados

        /// <summary>
        /// The payload is a JSON string literal whose content is itself a JSON object, so it is
        /// deserialized twice: first to a string, then to a dictionary. Keys are normalized to the
        /// form used in the key tables below (for example "BAIRRODISTRITO"), and null values become
        /// "".
        /// </summary>
        private Dictionary<string, string> DesserializarJson(string jsonDadosImportacao)
        {
            try
            {
                // Any exception, including ToDictionary throwing because two keys collapse to the
                // same normalized key, or a null inner object, lands in the catch and yields an
                // empty dictionary.
                return JsonConvert.DeserializeObject<Dictionary<string, string>>(JsonConvert.DeserializeObject<string>(jsonDadosImportacao))
                    .ToDictionary(
                        x => x.Key.RemoverCaracteresEspeciais().ToUpper(),
                        x => x.Value ?? ""
                    );
            }
            catch (Exception)
            {
                AdicionarErro("Ocorreu uma falha ao extrair os dados da página!");
                return new Dictionary<string, string>();
            }
        }

        /// <summary>
        /// Returns null instead of an entity whenever an error is already recorded or the
        /// conversion throws; callers rely on that null to skip the lookups and the save.
        /// </summary>
        private Entidade ExtrairDadosPagina(EEstadoIBGE estado, EReceitaGovImportacaoCnpj tipoImportacao, Dictionary<string, string> dados)
        {
            try
            {
                if (AnyErros())
                    return null;

                // A duplicate Add in a key table would throw here and be reported as a conversion
                // failure. An empty map only records an error, and the loop still runs with every
                // key unmatched.
                var dicionarioChaves = DicionarioChavesReferencias(estado, tipoImportacao);
                // The registered entity is loaded before the loop, so page values overwrite its
                // fields while fields the page lacks keep their stored values.
                var entidade = ObterEntidadeCadastrada(dados, dicionarioChaves) ?? new Entidade();

                foreach (var item in dados)
                    ExtrairConteudoItem(item, dicionarioChaves, entidade);

                return entidade;
            }
            catch (Exception)
            {
                AdicionarErro("Ocorreu uma falha ao converter os dados da página!");
                return null;
            }
        }

        private Entidade ObterEntidadeCadastrada(Dictionary<string, string> dados, Dictionary<string, EImportarDadosPublicosPessoaJuridica> dicionarioChaves)
        {
            // Takes the first item whose key maps to Cnpj and keeps the text before the first
            // space, e.g. "12.345.678/0001-90 MATRIZ" gives "12.345.678/0001-90". When no key maps
            // to Cnpj, FirstOrDefault yields a default pair with a null Value, so cnpj is null and
            // no lookup is made.
            var cnpj = dados.FirstOrDefault(x => dicionarioChaves.TryGetValue(x.Key, out EImportarDadosPublicosPessoaJuridica result) && result == EImportarDadosPublicosPessoaJuridica.Cnpj).Value?.Split(' ')[0];
            return ObterEntidadePorCnpj(cnpj);
        }

        private void ExtrairConteudoItem(KeyValuePair<string, string> item, Dictionary<string, EImportarDadosPublicosPessoaJuridica> dicionarioChaves, Entidade entidade)
        {
            // When the key is not in the map, chaveValor keeps the enum's default value, which
            // changes the entity only if that value is one of the cases below.
            dicionarioChaves.TryGetValue(item.Key, out EImportarDadosPublicosPessoaJuridica chaveValor);
            switch (chaveValor)
            {
                // These fields are recognized by the key maps but change nothing on the entity;
                // values mapped to Nenhum or InformacaoDocumentoEletronico also fall through with
                // no effect.
                case EImportarDadosPublicosPessoaJuridica.RegimeApuracaoIcms:
                case EImportarDadosPublicosPessoaJuridica.CnaeSecundario:
                case EImportarDadosPublicosPessoaJuridica.NaturezaJuridica:
                case EImportarDadosPublicosPessoaJuridica.CodigoDescricaoNaturezaJuridica:
                case EImportarDadosPublicosPessoaJuridica.SituacaoInscricaoEstadual:
                case EImportarDadosPublicosPessoaJuridica.DataSituacaoInscricaoEstadual:
                case EImportarDadosPublicosPessoaJuridica.DataSituacaoCadastral:
                case EImportarDadosPublicosPessoaJuridica.EnteFederativoResponsavel:
                case EImportarDadosPublicosPessoaJuridica.DataInicioInscricao:
                case EImportarDadosPublicosPessoaJuridica.TipoEmpresa:
                    break;
                case EImportarDadosPublicosPessoaJuridica.InscricaoEstadual:
                    entidade.InscricaoEstadual = item.Value.RemoverCaracteresEspeciais();
                    break;
                case EImportarDadosPublicosPessoaJuridica.Cnpj:
                    // Only the text before the first space is validated, matching how
                    // ObterEntidadeCadastrada extracts the CNPJ.
                    ValidarCnpj(item.Value.Split(' ')[0], entidade);
                    break;
                case EImportarDadosPublicosPessoaJuridica.RazaoSocial:
                    entidade.Nome = item.Value;
                    break;
                case EImportarDadosPublicosPessoaJuridica.NomeFantasia:
                    ValidarNomeFantasia(item.Value, entidade);
                    break;
                case EImportarDadosPublicosPessoaJuridica.SituacaoCadastral:
                    // Active only when the status text starts with "A", case-insensitive: "ATIVA"
                    // gives true, "BAIXADA" or an empty value gives false.
                    entidade.Ativo = item.Value.ToUpper().StartsWith("A");
                    break;
                case EImportarDadosPublicosPessoaJuridica.DataAbertura:
                    // Drops anything after the first space, so "01/02/2010 00:00" is converted as
                    // "01/02/2010".
                    entidade.DataAbertura = item.Value.Split(' ')[0].ToDateTime();
                    break;
                case EImportarDadosPublicosPessoaJuridica.Uf:
                    ValidarUf(item.Value, entidade);
                    break;
                case EImportarDadosPublicosPessoaJuridica.Cidade:
                    ValidarCidade(item.Value, entidade);
                    break;
                case EImportarDadosPublicosPessoaJuridica.Bairro:
                    entidade.Bairro = item.Value;
                    break;
                case EImportarDadosPublicosPessoaJuridica.Cep:
                    entidade.CEP = item.Value.RemoverCaracteresEspeciais();
                    break;
                case EImportarDadosPublicosPessoaJuridica.Logradouro:
                    entidade.Endereco = item.Value;
                    break;
                case EImportarDadosPublicosPessoaJuridica.Numero:
                    // When the numeric part of the value is not positive the address number is
                    // cleared to null; otherwise the whole value is converted with ToInt.
                    entidade.NumeroEndereco = item.Value.GetNumber().ToInt() > 0 ? item.Value.ToInt() : null;
                    break;
                case EImportarDadosPublicosPessoaJuridica.Complemento:
                    // Semicolons and colons become spaces before the special-character removal, so
                    // words they joined stay separated.
                    entidade.DescricaoComplemento = item.Value.Replace(";", " ").Replace(":", " ").RemoverCaracteresEspeciais();
                    break;
                case EImportarDadosPublicosPessoaJuridica.Email:
                    entidade.Email = item.Value;
                    break;
                case EImportarDadosPublicosPessoaJuridica.Telefone:
                    // Keeps only the numeric form produced by GetNumber, as text.
                    entidade.Telefone = item.Value.GetNumber().ToString();
                    break;
                case EImportarDadosPublicosPessoaJuridica.CnaePrincipal:
                    // Only the leading token (the activity code, e.g. "62.01-5-01") is reduced to
                    // a number; ConsultarAtividadeFederal later swaps it for the repository's
                    // Codigo or null.
                    entidade.CodigoAtividadeFederal = item.Value.Split(' ')[0].GetNumber().ToInt();
                    break;
            }
        }

        /// <summary>
        /// At most one group of keys is added, since each adder returns unless tipoImportacao
        /// matches its kind. Estadual with a state other than PR, RS, SC or SP leaves the map
        /// empty, which records the "not implemented" error.
        /// </summary>
        private Dictionary<string, EImportarDadosPublicosPessoaJuridica> DicionarioChavesReferencias(EEstadoIBGE estado, EReceitaGovImportacaoCnpj tipoImportacao)
        {
            var dicionarioChaves = new Dictionary<string, EImportarDadosPublicosPessoaJuridica>();
            AdicionarChavesImportacaoFederal(tipoImportacao, dicionarioChaves);
            AdicionarChavesImportacaoEstadual(estado, tipoImportacao, dicionarioChaves);
            ValidarDicionarioChavesReferenciadas(dicionarioChaves.Count);

            return dicionarioChaves;
        }

        #region Chaves de referência

        /// <summary>
        /// Keys must match the normalized page headings exactly; the two "situação especial"
        /// entries map to Nenhum so they are recognized but ignored.
        /// </summary>
        private void AdicionarChavesImportacaoFederal(EReceitaGovImportacaoCnpj tipoImportacao, Dictionary<string, EImportarDadosPublicosPessoaJuridica> dicionarioChaves)
        {
            if (tipoImportacao != EReceitaGovImportacaoCnpj.Federal)
                return;

            dicionarioChaves.Add("NUMERO DE INSCRICAO", EImportarDadosPublicosPessoaJuridica.Cnpj);
            dicionarioChaves.Add("DATA DE ABERTURA", EImportarDadosPublicosPessoaJuridica.DataAbertura);
            dicionarioChaves.Add("NOME EMPRESARIAL", EImportarDadosPublicosPessoaJuridica.RazaoSocial);
            dicionarioChaves.Add("TITULO DO ESTABELECIMENTO NOME DE FANTASIA", EImportarDadosPublicosPessoaJuridica.NomeFantasia);
            dicionarioChaves.Add("PORTE", EImportarDadosPublicosPessoaJuridica.TipoEmpresa);
            dicionarioChaves.Add("CODIGO E DESCRICAO DA ATIVIDADE ECONOMICA PRINCIPAL", EImportarDadosPublicosPessoaJuridica.CnaePrincipal);
            dicionarioChaves.Add("CODIGO E DESCRICAO DAS ATIVIDADES ECONOMICAS SECUNDARIAS", EImportarDadosPublicosPessoaJuridica.CnaeSecundario);
            dicionarioChaves.Add("CODIGO E DESCRICAO DA NATUREZA JURIDICA", EImportarDadosPublicosPessoaJuridica.NaturezaJuridica);
            dicionarioChaves.Add("LOGRADOURO", EImportarDadosPublicosPessoaJuridica.Logradouro);
            dicionarioChaves.Add("NUMERO", EImportarDadosPublicosPessoaJuridica.Numero);
            dicionarioChaves.Add("COMPLEMENTO", EImportarDadosPublicosPessoaJuridica.Complemento);
            dicionarioChaves.Add("CEP", EImportarDadosPublicosPessoaJuridica.Cep);
            dicionarioChaves.Add("BAIRRODISTRITO", EImportarDadosPublicosPessoaJuridica.Bairro);
            dicionarioChaves.Add("MUNICIPIO", EImportarDadosPublicosPessoaJuridica.Cidade);
            dicionarioChaves.Add("UF", EImportarDadosPublicosPessoaJuridica.Uf);
            dicionarioChaves.Add("ENDERECO ELETRONICO", EImportarDadosPublicosPessoaJuridica.Email);
            dicionarioChaves.Add("TELEFONE", EImportarDadosPublicosPessoaJuridica.Telefone);
            dicionarioChaves.Add("ENTE FEDERATIVO RESPONSAVEL EFR", EImportarDadosPublicosPessoaJuridica.EnteFederativoResponsavel);
            dicionarioChaves.Add("SITUACAO CADASTRAL", EImportarDadosPublicosPessoaJuridica.SituacaoCadastral);
            dicionarioChaves.Add("DATA DA SITUACAO CADASTRAL", EImportarDadosPublicosPessoaJuridica.DataSituacaoCadastral);
            dicionarioChaves.Add("SITUACAO ESPECIAL", EImportarDadosPublicosPessoaJuridica.Nenhum);
            dicionarioChaves.Add("DATA DA SITUACAO ESPECIAL", EImportarDadosPublicosPessoaJuridica.Nenhum);
        }

        /// <summary>
        /// Only the four listed states have layouts; any other state adds nothing.
        /// </summary>
        private void AdicionarChavesImportacaoEstadual(EEstadoIBGE estado, EReceitaGovImportacaoCnpj tipoImportacao, Dictionary<string, EImportarDadosPublicosPessoaJuridica> dicionarioChaves)
        {
            if (tipoImportacao != EReceitaGovImportacaoCnpj.Estadual)
                return;

            switch (estado)
            {
                case EEstadoIBGE.PR:
                    AdicionarChavesImportacaoParana(dicionarioChaves);
                    break;
                case EEstadoIBGE.RS:
                    AdicionarChavesImportacaoRioGrandeDoSul(dicionarioChaves);
                    break;
                case EEstadoIBGE.SC:
                    AdicionarChavesImportacaoSantaCatarina(dicionarioChaves);
                    break;
                case EEstadoIBGE.SP:
                    AdicionarChavesImportacaoSaoPaulo(dicionarioChaves);
                    break;
            }
        }

        /// <summary>
        /// Paraná layout; "SITUACAO ATUAL" feeds the state registration status, which is ignored,
        /// while "SITUACAO CADASTRAL" sets Ativo.
        /// </summary>
        private void AdicionarChavesImportacaoParana(Dictionary<string, EImportarDadosPublicosPessoaJuridica> dicionarioChaves)
        {
            dicionarioChaves.Add("CNPJ", EImportarDadosPublicosPessoaJuridica.Cnpj);
            dicionarioChaves.Add("INSCRICAO ESTADUAL", EImportarDadosPublicosPessoaJuridica.InscricaoEstadual);
            dicionarioChaves.Add("NOME EMPRESARIAL", EImportarDadosPublicosPessoaJuridica.RazaoSocial);
            dicionarioChaves.Add("LOGRADOURO", EImportarDadosPublicosPessoaJuridica.Logradouro);
            dicionarioChaves.Add("COMPLEMENTO", EImportarDadosPublicosPessoaJuridica.Complemento);
            dicionarioChaves.Add("NUMERO", EImportarDadosPublicosPessoaJuridica.Numero);
            dicionarioChaves.Add("BAIRRO", EImportarDadosPublicosPessoaJuridica.Bairro);
            dicionarioChaves.Add("MUNICIPIO", EImportarDadosPublicosPessoaJuridica.Cidade);
            dicionarioChaves.Add("UF", EImportarDadosPublicosPessoaJuridica.Uf);
            dicionarioChaves.Add("CEP", EImportarDadosPublicosPessoaJuridica.Cep);
            dicionarioChaves.Add("TELEFONE", EImportarDadosPublicosPessoaJuridica.Telefone);
            dicionarioChaves.Add("EMAIL", EImportarDadosPublicosPessoaJuridica.Email);
            dicionarioChaves.Add("ATIVIDADE ECONOMICA PRINCIPAL", EImportarDadosPublicosPessoaJuridica.CnaePrincipal);
            dicionarioChaves.Add("ATIVIDADES ECONÔMICAS SECUNDARIAS", EImportarDadosPublicosPessoaJuridica.CnaeSecundario);
            dicionarioChaves.Add("INICIO DAS ATIVIDADES", EImportarDadosPublicosPessoaJuridica.DataAbertura);
            dicionarioChaves.Add("SITUACAO ATUAL", EImportarDadosPublicosPessoaJuridica.SituacaoInscricaoEstadual);
            dicionarioChaves.Add("SITUACAO CADASTRAL", EImportarDadosPublicosPessoaJuridica.SituacaoCadastral);
            dicionarioChaves.Add("REGIME TRIBUTARIO", EImportarDadosPublicosPessoaJuridica.TipoEmpresa);
            dicionarioChaves.Add("SPED EFD NFE CTE", EImportarDadosPublicosPessoaJuridica.Nenhum);
        }

        /// <summary>
        /// Two keys map to DataAbertura and two to SituacaoCadastral; whichever the loop reaches
        /// later overwrites the earlier value on the entity.
        /// </summary>
        private void AdicionarChavesImportacaoRioGrandeDoSul(Dictionary<string, EImportarDadosPublicosPessoaJuridica> dicionarioChaves)
        {
            dicionarioChaves.Add("INSCRICAO ESTADUAL", EImportarDadosPublicosPessoaJuridica.InscricaoEstadual);
            dicionarioChaves.Add("CNPJ", EImportarDadosPublicosPessoaJuridica.Cnpj);
            dicionarioChaves.Add("RAZAO SOCIAL", EImportarDadosPublicosPessoaJuridica.RazaoSocial);
            dicionarioChaves.Add("NOME FANTASIA", EImportarDadosPublicosPessoaJuridica.NomeFantasia);
            dicionarioChaves.Add("LOGRADOURO", EImportarDadosPublicosPessoaJuridica.Logradouro);
            dicionarioChaves.Add("NUMERO", EImportarDadosPublicosPessoaJuridica.Numero);
            dicionarioChaves.Add("COMPLEMENTO", EImportarDadosPublicosPessoaJuridica.Complemento);
            dicionarioChaves.Add("BAIRRODISTRITO", EImportarDadosPublicosPessoaJuridica.Bairro);
            dicionarioChaves.Add("MUNICIPIO", EImportarDadosPublicosPessoaJuridica.Cidade);
            dicionarioChaves.Add("UF", EImportarDadosPublicosPessoaJuridica.Uf);
            dicionarioChaves.Add("CEP", EImportarDadosPublicosPessoaJuridica.Cep);
            dicionarioChaves.Add("ENQUADRAMENTO EMPRESA", EImportarDadosPublicosPessoaJuridica.TipoEmpresa);
            dicionarioChaves.Add("DELEGACIA DA RECEITA ESTADUAL", EImportarDadosPublicosPessoaJuridica.Nenhum);
            dicionarioChaves.Add("NATUREZA JURIDICA", EImportarDadosPublicosPessoaJuridica.Nenhum);
            dicionarioChaves.Add("DATA INICIO DA INSCRICAO", EImportarDadosPublicosPessoaJuridica.DataInicioInscricao);
            dicionarioChaves.Add("SITUACAO IE", EImportarDadosPublicosPessoaJuridica.SituacaoInscricaoEstadual);
            dicionarioChaves.Add("DATA SITUACAO IE", EImportarDadosPublicosPessoaJuridica.DataSituacaoInscricaoEstadual);
            dicionarioChaves.Add("SITUACAO CNPJ", EImportarDadosPublicosPessoaJuridica.SituacaoCadastral);
            dicionarioChaves.Add("DATA SITUACAO CNPJ", EImportarDadosPublicosPessoaJuridica.DataAbertura);
            dicionarioChaves.Add("CNAE PRINCIPAL", EImportarDadosPublicosPessoaJuridica.CnaePrincipal);
            dicionarioChaves.Add("CNAE SECUNDARIO", EImportarDadosPublicosPessoaJuridica.CnaeSecundario);
            dicionarioChaves.Add("DATA ABERTURA", EImportarDadosPublicosPessoaJuridica.DataAbertura);
            dicionarioChaves.Add("SITUACAO CADASTRAL VIGENTE1", EImportarDadosPublicosPessoaJuridica.SituacaoCadastral);
        }

        /// <summary>
        /// The document key "CNPJCPF" maps to Cnpj, so a CPF here reaches ValidarCnpj and records
        /// the legal-entity-only error.
        /// </summary>
        private void AdicionarChavesImportacaoSantaCatarina(Dictionary<string, EImportarDadosPublicosPessoaJuridica> dicionarioChaves)
        {
            dicionarioChaves.Add("CNPJCPF", EImportarDadosPublicosPessoaJuridica.Cnpj);
            dicionarioChaves.Add("INICIO ATIVIDADE COM ICMS", EImportarDadosPublicosPessoaJuridica.DataAbertura);
            dicionarioChaves.Add("INSCRICAO ESTADUAL", EImportarDadosPublicosPessoaJuridica.InscricaoEstadual);
            dicionarioChaves.Add("NOME EMPRESARIAL", EImportarDadosPublicosPessoaJuridica.RazaoSocial);
            dicionarioChaves.Add("TITULO DO ESTABELECIMENTO NOME DE FANTASIA", EImportarDadosPublicosPessoaJuridica.NomeFantasia);
            dicionarioChaves.Add("REGIME DE APURACAO DO ICMS", EImportarDadosPublicosPessoaJuridica.RegimeApuracaoIcms);
            dicionarioChaves.Add("CODIGO E DESCRICAO DA ATIVIDADE ECONOMICA PRINCIPAL", EImportarDadosPublicosPessoaJuridica.CnaePrincipal);
            dicionarioChaves.Add("CODIGO E DESCRICAO DAS ATIVIDADES ECONOMICAS SECUNDARIAS", EImportarDadosPublicosPessoaJuridica.CnaeSecundario);
            dicionarioChaves.Add("INFORMACOES SOBRE DOCUMENTOS ELETRONICOS", EImportarDadosPublicosPessoaJuridica.InformacaoDocumentoEletronico);
            dicionarioChaves.Add("CODIGO E DESCRICAO DA NATUREZA JURIDICA", EImportarDadosPublicosPessoaJuridica.CodigoDescricaoNaturezaJuridica);
            dicionarioChaves.Add("LOGRADOURO", EImportarDadosPublicosPessoaJuridica.Logradouro);
            dicionarioChaves.Add("NUMERO", EImportarDadosPublicosPessoaJuridica.Numero);
            dicionarioChaves.Add("COMPLEMENTO", EImportarDadosPublicosPessoaJuridica.Complemento);
            dicionarioChaves.Add("CEP", EImportarDadosPublicosPessoaJuridica.Cep);
            dicionarioChaves.Add("BAIRRODISTRITO", EImportarDadosPublicosPessoaJuridica.Bairro);
            dicionarioChaves.Add("MUNICIPIO", EImportarDadosPublicosPessoaJuridica.Cidade);
            dicionarioChaves.Add("UF", EImportarDadosPublicosPessoaJuridica.Uf);
            dicionarioChaves.Add("ENDERECO ELETRONICO", EImportarDadosPublicosPessoaJuridica.Email);
            dicionarioChaves.Add("TELEFONE", EImportarDadosPublicosPessoaJuridica.Telefone);
            dicionarioChaves.Add("SITUACAO CADASTRAL", EImportarDadosPublicosPessoaJuridica.SituacaoCadastral);
        }

        private void AdicionarChavesImportacaoSaoPaulo(Dictionary<string, EImportarDadosPublicosPessoaJuridica> dicionarioChaves)
        {
            dicionarioChaves.Add("IE", EImportarDadosPublicosPessoaJuridica.InscricaoEstadual);
            dicionarioChaves.Add("CNPJ", EImportarDadosPublicosPessoaJuridica.Cnpj);
            dicionarioChaves.Add("NOME\u00A0EMPRESARIAL", EImportarDadosPublicosPessoaJuridica.RazaoSocial);
            dicionarioChaves.Add("NOME\u00A0FANTASIA", EImportarDadosPublicosPessoaJuridica.NomeFantasia);
            dicionarioChaves.Add("NATUREZA\u00A0JURIDICA", EImportarDadosPublicosPessoaJuridica.NaturezaJuridica);
            dicionarioChaves.Add("LOGRADOURO", EImportarDadosPublicosPessoaJuridica.Logradouro);
            dicionarioChaves.Add("N", EImportarDadosPublicosPessoaJuridica.Numero);
            dicionarioChaves.Add("COMPLEMENTO", EImportarDadosPublicosPessoaJuridica.Complemento);
            dicionarioChaves.Add("CEP", EImportarDadosPublicosPessoaJuridica.Cep);
            dicionarioChaves.Add("BAIRRO", EImportarDadosPublicosPessoaJuridica.Bairro);
            dicionarioChaves.Add("MUNICIPIO", EImportarDadosPublicosPessoaJuridica.Cidade);
            dicionarioChaves.Add("UF", EImportarDadosPublicosPessoaJuridica.Uf);
            dicionarioChaves.Add("SITUACAO\u00A0CADASTRAL", EImportarDadosPublicosPessoaJuridica.SituacaoCadastral);
            dicionarioChaves.Add("DATA\u00A0DA\u00A0SITUACAO\u00A0CADASTRAL", EImportarDadosPublicosPessoaJuridica.DataAbertura);
            dicionarioChaves.Add("OCORRENCIA\u00A0FISCAL", EImportarDadosPublicosPessoaJuridica.Nenhum);
            dicionarioChaves.Add("POSTO FISCAL", EImportarDadosPublicosPessoaJuridica.Nenhum);
            dicionarioChaves.Add("REGIME\u00A0DE\u00A0APURACAO", EImportarDadosPublicosPessoaJuridica.TipoEmpresa);
            dicionarioChaves.Add("ATIVIDADES\u00A0ECONOMICAS", EImportarDadosPublicosPessoaJuridica.CnaePrincipal);
            dicionarioChaves.Add("DATA\u00A0DE\u00A0CREDENCIAMENTO\u00A0COMO\u00A0EMISSOR\u00A0DE\u00A0NFE", EImportarDadosPublicosPessoaJuridica.Nenhum);
        }

        #endregion

        #region Tratar atributos

        /// <summary>
        /// Both checks only record an error; the CNPJ fields are still assigned from the
        /// FormatarCpfCnpj result, so extraction goes on and the entity is still returned.
        /// </summary>
        private void ValidarCnpj(string cnpj, Entidade entidade)
        {
            if (cnpj.IsCpf())
                AdicionarErro("Só é possível importar cadastro de Pessoa Jurídica!");

            if (!cnpj.IsCnpj())
                AdicionarErro("O CNPJ importado é inválido!");

            var cnpjFormatado = cnpj.FormatarCpfCnpj();
            entidade.NumeroCPFCNPJ = cnpjFormatado.ConverterCpfCnpj();
            entidade.NumeroCPFCNPJSemFormatacao = cnpjFormatado;
        }

        private void ValidarNomeFantasia(string nomeFantasia, Entidade entidade)
        {
            // A value containing "***" is treated as no trade name and stored as "".
            entidade.NomeFantasia = !nomeFantasia.Contains("***") ? nomeFantasia : "";
        }

        private void ValidarUf(string descricaoUf, Entidade entidade)
        {
            // The Cidade is created by whichever of the UF or city items comes first, since
            // dictionary order does not fix which one arrives first.
            entidade.Cidades = entidade.Cidades ?? new Cidade();
            entidade.Cidades.Uf = descricaoUf.ToUpper();
        }

        private void ValidarCidade(string descricaoCidade, Entidade entidade)
        {
            // "PORTO ALEGRE - RS" splits into name "PORTO ALEGRE" (trailing space trimmed,
            // normalized, upper-cased) and UF "RS" with spaces removed. With no hyphen, the UF
            // already set by ValidarUf is kept, or "" if none.
            var cidadeInformacoes = descricaoCidade.Split('-');
            entidade.Cidades = entidade.Cidades ?? new Cidade();
            entidade.Cidades.Nome = cidadeInformacoes[0].TrimEnd().RemoverCaracteresEspeciais().ToUpper();
            entidade.Cidades.Uf = cidadeInformacoes.Count() > 1 ? cidadeInformacoes[1].Replace(" ", "") : (entidade.Cidades.Uf ?? "");
        }

        /// <summary>
        /// Called with the key map's size; zero means no layout exists for the requested import.
        /// </summary>
        private void ValidarDicionarioChavesReferenciadas(int quantidadeRegistros)
        {
            if (quantidadeRegistros == 0)
                AdicionarErro("Integração não implementada! Por gentileza, contate o suporte.");
        }

        #endregion

        #endregion

        #region Dados existentes

        /// <summary>
        /// A null entity means extraction failed, so there is nothing to enrich.
        /// </summary>
        private void ConsultarDadosComplementares(Entidade entidade)
        {
            if (entidade is null) return;

            ConsultarCidade(entidade);
            ConsultarAtividadeFederal(entidade);
        }

        private void ConsultarCidade(Entidade entidade)
        {
            // The page's Cidade is replaced by the repository record, or by null when no match is
            // found, in which case CodigoCidade becomes 0.
            var cidade = ObterCidadePorNomeUf(entidade?.Cidades?.Nome, entidade?.Cidades?.Uf);
            entidade.CodigoCidade = cidade?.Codigo ?? 0;
            entidade.Cidades = cidade;
        }

        private void ConsultarAtividadeFederal(Entidade entidade)
        {
            // With no CNAE, GetValueOrDefault gives 0, the lookup is skipped, and
            // CodigoAtividadeFederal ends up null; the same happens when the repository has no
            // match.
            var atividadeFederal = ObterAtividadeFederalPorNumeroCnae(entidade.CodigoAtividadeFederal.GetValueOrDefault().ToString());
            entidade.CodigoAtividadeFederal = atividadeFederal?.Codigo;
        }

        private void AtualizarEntidadeExistente(Entidade entidade)
        {
            // Only an entity loaded by ObterEntidadeCadastrada has a positive Codigo; a new entity
            // is returned unsaved. DateTime.MinValue dates become null before saving.
            if ((entidade?.Codigo ?? 0) > 0)
            {
                if (entidade.DataAniversario == DateTime.MinValue)
                    entidade.DataAniversario = null;

                if (entidade.DataAbertura == DateTime.MinValue)
                    entidade.DataAbertura = null;

                _novoEntidadeRepositorio.InserirAtualizar(entidade);
            }
        }

        private Entidade ObterEntidadePorCnpj(string cnpj)
        {
            // Searches by the CNPJ with special characters removed, then keeps the first candidate
            // whose NumeroCPFCNPJ equals the text exactly as taken from the page.
            return string.IsNullOrWhiteSpace(cnpj) ? null : _novoEntidadeRepositorio.ObterRegistrosPorCpfCnpjSemFormatacao(cnpj.RemoverCaracteresEspeciais()).FirstOrDefault(x => x.NumeroCPFCNPJ == cnpj);
        }

        private Cidade ObterCidadePorNomeUf(string nomeCidade, string uf)
        {
            // Both a name and a UF are required; otherwise no query is made and the result is
            // null.
            return string.IsNullOrWhiteSpace(nomeCidade) || string.IsNullOrWhiteSpace(uf) ? null : _cidadeRepositorio.ObterPorNomeUf(nomeCidade, uf);
        }

        private AtividadeFederal ObterAtividadeFederalPorNumeroCnae(string numeroCnae)
        {
            // A numeric value of zero or less skips the repository and returns null.
            return numeroCnae.ToLongNew() <= 0 ? null : _atividadeFederalRepositorio.ObterPorNumeroCnae(numeroCnae);
        }

        #endregion
    }
}
