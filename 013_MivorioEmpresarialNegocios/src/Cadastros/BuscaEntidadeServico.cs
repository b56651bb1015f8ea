namespace Mivorio.Empresarial.Negocios.Cadastros
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using LinqToDB;
    using Mivorio.Empresarial.BD;
    using Mivorio.Empresarial.BD.Tabelas;
    using Mivorio.Empresarial.BD.Tabelas.MercosMobile;
    using Mivorio.Empresarial.BD.Tabelas.TecnoSpeedIntegracao;
    using Mivorio.Empresarial.Utilitarios;
    using Mivorio.Empresarial.Entities.PDV;

    public partial class BuscaEntidadeServico
    {
        private readonly BancoContextoBase _contexto;
        object kernel;
        BancoContexto bancoContexto;

        /// <summary>
        /// Método para construir o contrutor da BuscaEntidadeServico
        /// </summary>
        /// <param name="contexto">Contexto do banco de dados</param>
        public BuscaEntidadeServico(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }

        /// <summary>
        /// Construtor da classe BuscaEntidadeServico
        /// </summary>
        /// <param name="kernel">Objeto do kernel</param>
        /// <param name="bancoContexto">Objeto do tipo <seealso cref="BancoContexto"/></param>
        public BuscaEntidadeServico(object kernel, BancoContexto bancoContexto)
        {
            this.kernel = kernel;
            this.bancoContexto = bancoContexto;
            _contexto = bancoContexto;
        }

        /// <summary>
        /// Método que busca os dados da entidade da filial
        /// </summary>
        /// <param name="codigoFilial">Código da filial</param>
        /// <param name="codigoEmpresa">Código da empresa</param>
        /// <returns>Retorna os dados da entidade da filial</returns>
        public Entidade BuscarEntidadeFilial(int codigoFilial, int codigoEmpresa)
        {
            // First() throws when the branch does not exist for that company, and the second
            // First() throws when the branch's entity is missing. Only the entity is fetched here,
            // together with its city, state and country so they can be read without further
            // queries.
            var filial = _contexto.BuscarTodosRegistros<Filial>(x => x.Codigo == codigoFilial && x.CodigoEmpresa == codigoEmpresa).First();

            return _contexto.BuscarTodosRegistros<Entidade>(x => x.Codigo == filial.CodigoEntidade).
                LoadWith(x => x.Cidades).
                ThenLoad(x => x.Estados).
                ThenLoad(x => x.EnderecosPaises).
                First();
        }

        /// <summary>
        /// Unlike BuscarEntidadeFilial, this returns an empty list instead of throwing when no
        /// branch or entity matches.
        /// </summary>
        public List<Entidade> BuscarEntidadesFilial(int codigoFilial, int codigoEmpresa)
        {
            var filial = _contexto.Filiais;

            return (from filiais in filial
                    from entidades in _contexto.Entidades.Where(x => x.Codigo == filiais.CodigoEntidade)
                    where filiais.Codigo == codigoFilial && filiais.CodigoEmpresa == codigoEmpresa
                    select entidades).ToList();
        }

        /// <summary>
        /// Método que busca os dados da entidade mais recente
        /// </summary>
        /// <returns>Retorna os dados da entidade mais recente</returns>
        public Entidade BuscarUltimaEntidadeCadastrada()
        {
            // "Most recent" here means the highest Codigo, not the latest registration date. The
            // result is null when the table is empty.
            return _contexto.Entidades.OrderByDescending(entidade => entidade.Codigo).FirstOrDefault();
        }

        /// <summary>
        /// Método para buscar todas entidades
        /// </summary>
        /// <returns>Retorna os dados de todas as entidades</returns>
        public List<Entidade> BuscarTodasEntidades()
        {
            return (_contexto.Entidades.Select(entidades => entidades)).ToList();
        }

        /// <summary>
        /// Método que busca os dados da entidade correspondente ao código informado
        /// </summary>
        /// <param name="codigoEntidade">Código da entidade desejada</param>
        /// <returns>Retorna uma tupla com os dados da entidade</returns>
        public Entidade BuscarEntidade(int codigoEntidade)
        {
            return _contexto.Entidades.Where(entidades => entidades.Codigo == codigoEntidade).FirstOrDefault();
        }

        public EntidadeVendedor BuscarEntidadeVendedor(int codigoEntidade)
        {
            return _contexto.EntidadeVendedores.Where(entidades => entidades.CodigoEntidade == codigoEntidade).FirstOrDefault();
        }
        /// <summary>
        /// Método que busca a entidade correspondente ao cpf ou cnpj informado
        /// </summary>
        /// <param name="cpfCnpj">Cpf ou cnpj da entidade desejada</param>
        /// <returns>Retorna uma tupla com os dados da entidade</returns>
        public Entidade BuscarEntidadePorCpfCnpj (string cpfCnpj)
        {
            // Matches either the stored CPF/CNPJ with dots, dashes and slashes removed or the
            // unformatted column, so the caller must pass digits only. For example,
            // "12.345.678/0001-90" in the database matches the argument "12345678000190". Only the
            // first match is returned, and the result is null when nothing matches.
            return _contexto.Entidades.Where(entidades => entidades.NumeroCPFCNPJ.Replace(".", "").Replace("-", "").Replace("/","") == cpfCnpj || entidades.NumeroCPFCNPJSemFormatacao == cpfCnpj).FirstOrDefault();
        }

        /// <summary>
        /// Método que busca os dados dos salarios dos funcionarios
        /// </summary>
        /// <param name="codigoEntidade">Código da entidade</param>
        /// <returns>Retorna uma tupla com os dados da entidade</returns>
        public EntidadeFuncionariosSalarios BuscarEntidadeFuncionariosSalarios(int codigoEntidade)
        {
            return _contexto.EntidadeFuncionariosSalarios.Where(entidadefuncionario => entidadefuncionario.CodigoEntidade == codigoEntidade).FirstOrDefault();
        }

        public AnaliseCreditoContas BuscarAnaliseCreditoConta(int codigoEntidade)
        {
            return _contexto.AnaliseCreditoContas.Where(analiseCreditoConta => analiseCreditoConta.CodigoEntidade == codigoEntidade).FirstOrDefault();
        }

        public AnaliseCredito BuscarAnaliseCreditoEntidade(int codigoEntidade)
        {
            return _contexto.AnaliseCredito.Where(analiseCredito => analiseCredito.CodigoEntidade == codigoEntidade).FirstOrDefault();
        }

        public EntidadeDependentes BuscarDependentesEntidade(int codigoEntidade)
        {
            return _contexto.EntidadeDependentes.Where(entidadeDependentes => entidadeDependentes.CodigoEntidade == codigoEntidade).FirstOrDefault();
        }

        public EnderecoEntrega BuscarEnderecoEntregarEntidade(int codigoEntidade)
        {
            return _contexto.EnderecosEntrega.Where(enderecoEntrega => enderecoEntrega.CodigoEntidade == codigoEntidade).FirstOrDefault();
        }

        /// <summary>
        /// Método que busca os dados da cidade da entidade por nome
        /// </summary>
        /// <param name="nomeCidade">Nome da cidade desejada</param>
        /// <returns>Retorna uma tupla com os dados da cidade</returns>
        public Cidade BuscarCidadeEntidadeNome(string nomeCidade)
        {
            // Only the argument is trimmed and upper-cased, so the stored name must already be
            // upper-case for a match. A null nomeCidade would throw at this point.
            return _contexto.Cidades.Where(cidades => cidades.Nome == nomeCidade.Trim().ToUpper()).FirstOrDefault();
        }

        /// <summary>
        /// Método que busca os dados da cidade da entidade por código
        /// </summary>
        /// <param name="codigoCidade">Código da cidade desejada</param>
        /// <returns>Retorna uma tupla com os dados da cidade</returns>
        public Cidade BuscarCidadeEntidade(int codigoCidade)
        {
            return _contexto.Cidades.Where(cidades => cidades.Codigo == codigoCidade).FirstOrDefault();
        }

        /// <summary>
        /// Método que busca os dados da cidade da entidade por código de entidade
        /// </summary>
        /// <param name="codigoEntidade">Código da entidade</param>
        /// <returns>Retorna uma tupla com os dados da cidade</returns>
        public Cidade BuscarEntidadeCidade(int codigoEntidade)
        {
            return (from entidade in _contexto.Entidades
                    join cidades in _contexto.Cidades on entidade.CodigoCidade equals cidades.Codigo
                    where entidade.Codigo == codigoEntidade
                    select cidades).FirstOrDefault();
        }

        public Cidade BuscarCidadeEntidadeRais(int codigoRais)
        {
            return _contexto.Cidades.Where(cidades => cidades.CodigoRais == codigoRais).FirstOrDefault();
        }

        /// <summary>
        /// Método que busca os dados do país da entidade
        /// </summary>
        /// <param name="codigoEstado">Código do estado do país desejado</param>
        /// <returns>Retorna uma tupla com os dados do país</returns>
        public Pais BuscarEntidadePais(int codigoEstado)
        {
            var estado = _contexto.Estados.Where(x => x.Codigo == codigoEstado);
            // The state filter is applied first and then joined to its country. The result is null
            // when either the state or its country is missing.
            var pais = from paises in estado.SelectMany(x => _contexto.Paises
                                                                .Where(w => w.Codigo == x.CodigoPais))
                       select paises;
            return pais.FirstOrDefault();
        }

        /// <summary>
        /// Método que busca os dados da classificação da entidade
        /// </summary>
        /// <param name="codigoEntidade">Código da entidade</param>
        /// <returns>Retorna uma tupla com os dados da classificação da entidade</returns>
        public EntidadeClassificacao BuscarEntidadeClassificacao(int codigoEntidade)
        {
            var entidades = _contexto.Entidades;
            // The cast to int? is needed because CodigoClassificacao is nullable. Entities without
            // a classification therefore never match, and the method returns null for them.
            var entidadeClassificacao = (from w in _contexto.EntidadesClassificacao
                from entidade in entidades.Where(x => w.Codigo == x.CodigoClassificacao)
                select new { entidade, w });

            return entidadeClassificacao.Where(x => x.entidade.Codigo == codigoEntidade)
                                        .Select(x => x.w)
                                        .FirstOrDefault();
        }

        /// <summary>
        /// Método que busca os dados dos endereços da entidade pesquisada. Caso a UF da cidade seja EX o EhEstrangeiro será marcado como true
        /// </summary>
        /// <param name="cpfCnpjIdEstrangeiro">CpfCnpj ou id da entidade pesquisada</param>
        /// <returns>Retorna uma lista com os dados dos endereços da entidade pesquisada</returns>
        public List<EntidadeLocalizacao> BuscaEnderecoEntidade(string cpfCnpjIdEstrangeiro)
        {
            var enderecoEntidadeQuery = (from entidade in _contexto.Entidades
                join cidadeQuery in _contexto.Cidades on entidade.CodigoCidade equals cidadeQuery.Codigo
                where entidade.NumeroCPFCNPJSemFormatacao == cpfCnpjIdEstrangeiro
                select new EntidadeLocalizacao()
                {
                    Codigo = entidade.Codigo,
                    Nome = entidade.Nome,
                    Bairro = entidade.Bairro,
                    Endereco = entidade.Endereco,
                    Uf = cidadeQuery.Uf,
                    CpfCnpj = entidade.NumeroCPFCNPJ,
                    EhEstrangeiro = cidadeQuery.Uf == "EX"
                }).ToList();

            // The fallback runs only when the tax-number search returns nothing and the argument
            // parses as an integer. It then treats the argument as the entity code, so a foreign
            // partner without a CPF/CNPJ can still be found by its code. A numeric tax number that
            // matches no row is also retried as a code.
            if (enderecoEntidadeQuery.Count == 0 && int.TryParse(cpfCnpjIdEstrangeiro, out int id))
            {
                enderecoEntidadeQuery = (from entidade in _contexto.Entidades
                                         join cidadeQuery in _contexto.Cidades on entidade.CodigoCidade equals cidadeQuery.Codigo
                                         where entidade.Codigo == id
                                         select new EntidadeLocalizacao()
                                         {
                                             Codigo = entidade.Codigo,
                                             Nome = entidade.Nome,
                                             Bairro = entidade.Bairro,
                                             Endereco = entidade.Endereco,
                                             Uf = cidadeQuery.Uf,
                                             CpfCnpj = entidade.NumeroCPFCNPJ,
                                             EhEstrangeiro = cidadeQuery.Uf == "EX"
                                         }).ToList();
            }
            return enderecoEntidadeQuery;
        }

        /// <summary>
        /// Método que busca todos os endereços de entrega da entidade
        /// </summary>
        /// <param name="codigoEntidade">Código da entidade</param>
        /// <returns>Retorna uma tupla com os dados de todos endereços de entrega da entidade</returns>
        public List<EnderecoEntrega> BuscarTodosEnderecoEntregasEntidade(int codigoEntidade)
        {
            // Each row is projected into a new EnderecoEntrega object rather than returning the
            // mapped rows directly. Only the fields copied in PopularEnderecosEntrega are filled
            // in.
            return (from enderecoEntrega in _contexto.EnderecosEntrega
                    where enderecoEntrega.CodigoEntidade == codigoEntidade
                    select PopularEnderecosEntrega(enderecoEntrega)).ToList();
        }

        public List<EntidadeApi> BuscarTodasEntidadesApi(int codigoFilial, DateTime dataInicialSistema, bool filtrarApenasAtivos = true)
        {
            return BuscarTodasEntidadesIntegracaoApi(codigoFilial, dataInicialSistema, filtrarApenasAtivos);
        }

        public List<EntidadeApi> BuscarTodasEntidadesTransportadorasApi(int codigoFilial, DateTime dataInicialSistema, bool filtrarApenasAtivos = true)
        {
            return BuscarTodasEntidadesTransportadorasIntegracaoApi(codigoFilial, dataInicialSistema, filtrarApenasAtivos);
        }

        /// <summary>
        /// Método que busca os dados do contato da entidade
        /// </summary>
        /// <param name="codigoEntidade">Código da entidade</param>
        /// <returns>Retorna uma tupla com os dados do contato da entidade</returns>
        public IEnumerable<EntidadeContato> BuscarTodasEntidadesContato(int codigoEntidade)
        {
            var entidade = _contexto.Entidades;
            var entidadeContatos = _contexto.EntidadeContatos;

            // The query is not materialized, so it runs on each enumeration against the live
            // context. The join with Entidades leaves out contacts whose entity no longer exists.
            return (from w in entidadeContatos
                   from x in entidade.Where(x => x.Codigo == w.CodigoEntidade)
                   select new { w, x }).Where(x => x.w.CodigoEntidade == codigoEntidade)
                                       .Select(x => x.w);
        }

        /// <summary>
        /// Método que busca os dados da entidade integrada com o mercos api
        /// </summary>
        /// <param name="codigoClienteMercos">Código da entidade do mercos api</param>
        /// <param name="codigoEmpresa">Código da empresa</param>
        /// <param name="codigoFilial">Código da filial</param>
        /// <returns>Retorna uma tupla com os dados da entidade</returns>
        public Entidade BuscarEntidadeEntidadeIntegracaoApi(int codigoClienteMercos, int codigoEmpresa, int codigoFilial)
        {
            var entidade = _contexto.Entidades;
            var integracoesApi = _contexto.EntidadeIntegracoesApi;

            // All three filters apply to the integration row, so one platform customer code can
            // map to different entities in different company and branch combinations.
            return (from w in entidade
                    from x in integracoesApi.Where(entidadeApi => w.Codigo == entidadeApi.CodigoEntidade)
                    select new { entidade = w, integracao = x }).Where(entidadeApi => entidadeApi.integracao.CodigoEntidadeApi == codigoClienteMercos)
                                                                .Where(entidadeApi => entidadeApi.integracao.CodigoEmpresa == codigoEmpresa)
                                                                .Where(entidadeApi => entidadeApi.integracao.CodigoFilial == codigoFilial)
                                                                .Select(entidadeApi => entidadeApi.entidade)
                                                                .FirstOrDefault();
        }

        /// <summary>
        /// Método que busca os dados da entidade no mercos api
        /// </summary>
        /// <param name="codigoEntidade">Código da entidade</param>
        /// <param name="codigoEmpresa">Código da empresa</param>
        /// <param name="codigoFilial">Código da filial</param>
        /// <returns>Retorna uma tupla com os dados da entidade no mercos api</returns>
        public EntidadeIntegracaoApi BuscarEntidadeIntegracaoApi(int codigoEntidade, int codigoEmpresa, int codigoFilial)
        {
            return _contexto.EntidadeIntegracoesApi.Where(entidadeApi => entidadeApi.CodigoEntidade == codigoEntidade)
                                                   .Where(entidadeApi => entidadeApi.CodigoEmpresa == codigoEmpresa)
                                                   .Where(entidadeApi => entidadeApi.CodigoFilial == codigoFilial)
                                                   .FirstOrDefault();
        }

        public List<EntidadeIntegracaoApi> BuscarEntidadesIntegradasApiMercos(int codigoFilial, int codigoEmpresa)
        {
            return (from entidades in _contexto.Entidades
                    from entidadeApi in _contexto.EntidadeIntegracoesApi.Where(x => entidades.Codigo == x.CodigoEntidade)
                    where entidadeApi.CodigoFilial == codigoFilial && entidadeApi.CodigoEmpresa == codigoEmpresa && !entidadeApi.Excluido
                    select entidadeApi).ToList();
        }

        /// <summary>
        /// Método que busca os dados dos segmentos de clientes no mercos api
        /// </summary>
        /// <param name="codigoEmpresa">Código da empresa</param>
        /// <param name="codigoFilial">Código da filial</param>
        /// <param name="codigoSegmento">Código do segmento cliente</param>
        /// <returns>Retorna uma tupla com os dados do segmento</returns>
        public ClienteSegmentoIntegracaoApi BuscarClienteSegmentoIntegracaoApi(int codigoFilial, int codigoEmpresa, int codigoSegmento)
        {
            return _contexto.ClienteSegmentosIntegracaoApi.Where(segmentos => segmentos.CodigoFilial == codigoFilial)
                                                          .Where(segmentos => segmentos.CodigoEmpresa == codigoEmpresa)
                                                          .Where(segmentos => segmentos.CodigoGrupoEntidade == codigoSegmento)
                                                          .FirstOrDefault();
        }

        /// <summary>
        /// The results are the payment-method integration rows tied to the client's payment method,
        /// and only when that client is linked to the given platform customer code. The query is
        /// returned without being materialized.
        /// </summary>
        public IEnumerable<Mivorio.Empresarial.BD.Tabelas.Finaceiro.Cadastros.FormaPagamentoIntegracaoApi> BuscarFormasPagamentoApiVinculadasEntidade(long codigoEntidadeApi, long codigoCliente)
        {

            var entidade = _contexto.Entidades;
            var formasPagamentoIntegracaoApi = _contexto.FormasPagamentoIntegracoesApi;

            var join = from a in entidade
                       join b in formasPagamentoIntegracaoApi
                       on a.CodigoFormaPagamento equals b.CodigoFormaPagamento
                       select new { entidade = a, formaPamanetoApi = b };


            return (from x in @join
                    where (x.entidade.Codigo == codigoCliente &&
                           _contexto.EntidadeIntegracoesApi.Any(w => w.CodigoEntidade == x.entidade.Codigo &&
                           w.CodigoEntidadeApi == codigoEntidadeApi)
                           )
                    select x.formaPamanetoApi);
        }

        /// <summary>
        /// Método que busca o cnpj do recebedor conforme o codigo
        /// </summary>
        /// <param name="codigoIntermediadorPagamento">Código do intermedidador de pagamento.<seealso cref="Mivorio.Financeiro.Recebimentos.EnumIntermediadorPagamentoApi"/></param>
        /// <param name="codigoFilial">Código da filial</param>
        /// <returns>Retorna uma cnpj</returns>
        public string ObterCnpjRecebedor(int codigoIntermediadorPagamento, int codigoFilial)
        {
            // A positive intermediary code is read as an entity code and returns that entity's
            // CPF/CNPJ. A value of zero or less falls back to the branch's CNPJ. The result is
            // always returned with its formatting removed.
            var cnpjIntermediadorPagamento = codigoIntermediadorPagamento > 0 ? ObterCnpjEntidade(codigoIntermediadorPagamento) : ObterCnpjFilial(codigoFilial);
            return cnpjIntermediadorPagamento.RemoverFormatacaoCnpjCpf();
        }

        /// <summary>
        /// Método que busca o cnpj da entidade conforme o código informado
        /// </summary>
        /// <param name="codigoEntidade">Código da entidade</param>
        /// <returns>Retorna um string contendo o cnpj da entidade conforme o código informado</returns>
        public string ObterCnpjEntidade(int codigoEntidade)
        {
            // When no entity matches, this returns an empty string instead of null, so callers can
            // chain string calls on the result.
            return _contexto.Entidades.Where(entidade => entidade.Codigo == codigoEntidade).Select(entidade => entidade.NumeroCPFCNPJ).FirstOrDefault() ?? string.Empty;
        }

        /// <summary>
        /// Método que busca o cnpj da filial conforme o código da filial
        /// </summary>
        /// <param name="codigoFilial">Código da filial</param>
        /// <returns>Retorna um string contendo o cnpj da filial conforme o código informado</returns>
        public string ObterCnpjFilial(int codigoFilial)
        {
            var filial = _contexto.Filiais;
            var entidades = _contexto.Entidades;

            return (from entidade in entidades
                    join filiais in filial on entidade.Codigo equals filiais.CodigoEntidade
                    where filiais.Codigo == codigoFilial
                    select entidade.NumeroCPFCNPJ).FirstOrDefault() ?? string.Empty;
        }

        public string ObterCnpjEntidadeFinanceira(int codigoContaCorrente)
        {
            var contaCorrente = _contexto.ContasCorrente;
            var entidades = _contexto.Entidades;

            return (from entidade in entidades
                    join conta in contaCorrente on entidade.Codigo equals conta.CodigoEntidadeFinanceira
                    where conta.Codigo == codigoContaCorrente
                    select entidade.NumeroCPFCNPJ).FirstOrDefault() ?? string.Empty;

        }

        #region Métodos privados
        /// <summary>
        /// This copies the listed fields into a new object. Any field added to EnderecoEntrega must
        /// also be added here, or BuscarTodosEnderecoEntregasEntidade will leave it at its default.
        /// </summary>
        private EnderecoEntrega PopularEnderecosEntrega(EnderecoEntrega enderecoEntrega)
        {
            return new EnderecoEntrega
            {
                Bairro = enderecoEntrega.Bairro,
                CaixaPostal = enderecoEntrega.CaixaPostal,
                Cep = enderecoEntrega.Cep,
                Codigo = enderecoEntrega.Codigo,
                CodigoCidade = enderecoEntrega.CodigoCidade,
                CodigoEntidade = enderecoEntrega.CodigoEntidade,
                Endereco = enderecoEntrega.Endereco,
                CodigoItem = enderecoEntrega.CodigoItem,
                CodigoUsuario = enderecoEntrega.CodigoUsuario,
                CodigoUsuarioAtualizou = enderecoEntrega.CodigoUsuarioAtualizou,
                Complemento = enderecoEntrega.Complemento,
                CpfCnpj = enderecoEntrega.CpfCnpj,
                DataAtualizacao = enderecoEntrega.DataAtualizacao,
                DataCadastro = enderecoEntrega.DataCadastro,
                Letra = enderecoEntrega.Letra,
                NumeroEntrega = enderecoEntrega.NumeroEntrega,
                Selecionar = enderecoEntrega.Selecionar
            };
        }

        /// <summary>
        /// Reads cidade, estado and pais without null checks, so all three must be supplied.
        /// </summary>
        private DadosTomadorTecnoSpeed PopularDadosTomadorTecnoSpeed(Entidade entidade, Cidade cidade, Estado estado, Pais pais)
        {
            var dadosTomador = new DadosTomadorTecnoSpeed()
            {
                DescricaoCidade = cidade.Nome,
                DescricaoPais = pais.DescricaoPais,
                CodigoPais = pais.CodigoBacen,
                CodigoRais = cidade.CodigoRais,
                Estado = estado.Uf,
                Tomador = entidade
            };

            // These assignments only fill in missing navigation properties, so cities and states
            // already loaded on the entity are kept. Because Tomador holds the same Entidade
            // object that was passed in, the caller's entity is changed as well.
            dadosTomador.Tomador.Cidades = dadosTomador.Tomador.Cidades ?? cidade;
            dadosTomador.Tomador.Cidades.Estados = dadosTomador.Tomador.Cidades.Estados ?? estado;
            return dadosTomador;
        }

        private EntidadeApi PopularBuscarTodasEntidadesApi(Entidade entidade, ClienteSegmentoIntegracaoApi clienteSegmentoIntegracaoApi, Cidade cidade, string descricaoClassificacao)
        {
            var entidadeApi = new EntidadeApi
            {
                Codigo = entidade.Codigo,
                CodigoFilial = entidade.CodigoFilial,
                RazaoSocial = entidade.Nome,
                NomeFantasia = entidade.NomeFantasia,
                Tipo = entidade.NumeroCPFCNPJ.RemoverFormatacaoCnpjCpf().Length > 11 ? "J" : "F",
                Cnpj = entidade.NumeroCPFCNPJ.RemoverFormatacaoCnpjCpf(),
                InscricaoEstadual = entidade.InscricaoEstadual,
                Suframa = entidade.Suframa,
                Rua = entidade.Endereco,
                Numero = entidade.NumeroEndereco.ToString(),
                Complemento = entidade.DescricaoComplemento,
                Cep = entidade.CEP,
                Bairro = entidade.Bairro,
                Cidade = cidade?.Nome,
                Estado = cidade?.Uf,
                Email = entidade.Email,
                Telefone = !string.IsNullOrEmpty(entidade.NumeroDdd) ? entidade.NumeroDdd + " " + entidade.Telefone : entidade.Telefone,
                Observacao = entidade.Observacoes
            };

            // Exactly one of the two flags is set. Active entities get Ativo = true and leave
            // Excluido at its default, while inactive ones get Excluido = true and leave Ativo at
            // its default.
            if (entidade.Ativo)
                entidadeApi.Ativo = entidade.Ativo;
            else
                entidadeApi.Excluido = !entidade.Ativo;

            entidadeApi.UltimaAlteracao = entidade.DataAtualizacao;
            entidadeApi.Transportador = entidade.Transportador;
            entidadeApi.NomeExcecaoFiscal = descricaoClassificacao;
            entidadeApi.FiliaisEntidade = entidade.FiliaisEntidade;

            if (clienteSegmentoIntegracaoApi != null)
            {
                // The segment is sent only when an integration row exists and it carries a
                // platform segment code. Convert.ToInt32 throws when that code exceeds the int
                // range.
                if (clienteSegmentoIntegracaoApi.CodigoSegmentoApi.HasValue)
                    entidadeApi.SegmentoId = Convert.ToInt32(clienteSegmentoIntegracaoApi.CodigoSegmentoApi);
            }

            // Bloqueado is only ever set to true here. Unblocked entities keep the default value.
            if (entidade.BoolFaturamentoBloqueado)
                entidadeApi.Bloqueado = true;

            return entidadeApi;
        }

        #endregion

        /// <summary>
        /// Método que insere os dados da entidade integrada com o mercos api
        /// </summary>
        /// <param name="entidade">Dados da entidade integrada com o mercos api</param>
        public void InserirEntidadeIntegracaoApi(EntidadeIntegracaoApi entidade)
        {
            _contexto.Inserir(entidade);
        }

        /// <summary>
        /// Método que insere os dados da entidade
        /// </summary>
        /// <param name="entidade">Dados da entidade</param>
        /// <returns>Retorna o identificador da entidade inserida</returns>
        public long InserirEntidade(Entidade entidade)
        {
            // Returns the identity generated by the database for the new row.
            return _contexto.InserirERetornarId(entidade);
        }

        /// <summary>
        /// Método que insere os dados do endereço de entrega da entidade
        /// </summary>
        /// <param name="enderecoEntrega">Endereço de entrega da entidade</param>
        public void InserirEnderecoEntrega(EnderecoEntrega enderecoEntrega)
        {
            _contexto.Inserir(enderecoEntrega);
        }

        /// <summary>
        /// Método que atualzia o endereco de entrega da entidade
        /// </summary>
        /// <param name="enderecoEntrega">Endereço de entrega da entidade</param>
        public void AtualizaEnderecoEntrega(EnderecoEntrega enderecoEntrega)
        {
            // Rows are matched by CEP, entity and street number with the letter appended as text,
            // so number 12 with letter "A" is compared as "12A". Because of this concatenation,
            // number 1 with letter "2A" and number 12 with letter "A" both produce "12A" and are
            // treated as the same address. Every matching row is updated, and when no row matches
            // nothing changes and no error is raised.
            _contexto.EnderecosEntrega.Where(x => x.Cep == enderecoEntrega.Cep && x.CodigoEntidade == enderecoEntrega.CodigoEntidade && (x.NumeroEntrega.ToString() + x.Letra) == (enderecoEntrega.NumeroEntrega.ToString() + enderecoEntrega.Letra))
                .Set(x => x.Endereco, enderecoEntrega.Endereco)
                .Set(x => x.Complemento, enderecoEntrega.Complemento)
                .Set(x => x.DataAtualizacao, enderecoEntrega.DataAtualizacao)
                .Set(x => x.CodigoUsuarioAtualizou, enderecoEntrega.CodigoUsuarioAtualizou)
                .Update();

        }

        /// <summary>
        /// Método que marca a entidade como inativa
        /// </summary>
        /// <param name="codigoEntidade">Código da entidade</param>
        public void AtualizarEntidadeParaInativo(int codigoEntidade)
        {
           // This is a soft delete that only clears Ativo, and an unknown code simply updates no
           // rows.
           _contexto.Entidades.Where(x => x.Codigo == codigoEntidade).Set(p => p.Ativo, false).Update();
        }

        public Entidade BuscarEntidadePorNome(string nome)
        {
            // Contains becomes a LIKE match on part of the name, and only the first match is
            // returned, with no defined order. The city, its state and the state's country are
            // loaded eagerly along with it.
            return _contexto.Entidades.LoadWith(e => e.Cidades)
                                                           .LoadWith(e => e.Cidades.Estados)
                                                           .LoadWith(e => e.Cidades.Estados.EnderecosPaises)
                                                           .Where(e => e.Nome.Contains(nome)).FirstOrDefault();
        }
    }
}
