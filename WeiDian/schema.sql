CREATE TABLE IF NOT EXISTS Dp_Info (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    Dp_id TEXT,
    Dp_no TEXT,
    ShouQuan_state TEXT,
    ShouQuanGuoqi_time TEXT,
    save_time TEXT,
    access_token TEXT,
    expire TEXT,
    code TEXT,
    refresh_token TEXT
);

CREATE TABLE IF NOT EXISTS goods (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    goods_titile TEXT,
    goods_price TEXT,
    goods_colour TEXT,
    goods_size TEXT,
    old_goods_url TEXT,
    goods_tellof TEXT,
    goods_h_no TEXT,
    goods_id TEXT,
    goods_sku TEXT,
    goods_property TEXT,
    goods_sku_map TEXT,
    goods_detailed_map TEXT,
    goods_master_map TEXT,
    save_time TEXT,
    total_kucun TEXT,
    yunfei_moban_id TEXT,
    yunfei_moban_name TEXT,
    goods_fenlei_id TEXT,
    goods_fenlei_name TEXT,
    dianpu_fenlei_id TEXT,
    issue_state TEXT,
    issue_result TEXT
);
